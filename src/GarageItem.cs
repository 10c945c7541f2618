/*
 * Garage display for one car. Start localizes its texts and picks one shader for every listed
 * renderer from the availability and purchase flags, running the Animator only for cars that are
 * both available and purchased. Gaining or losing focus scales the car up or down with iTween.
 * OnPurchased and OnAvailable set their flag and refresh the look.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarageItem : MonoBehaviour 
{
	[SerializeField]
	private Shader notAvailableShader;
	[SerializeField]
	private Shader notPurchasedShader;
	[SerializeField]
	private Shader purchasedShader;

	[SerializeField]
	private bool available = true;
	[SerializeField]
	private bool purchased;

	[SerializeField]
	private List<Renderer> carRenderers;

	[SerializeField]
	private float focusedScale = 1.5f;
	[SerializeField]
	private float notFocusedScale = 1.0f;
	[SerializeField]
	private float animationTime = 0.5f;

	private tk2dTextMesh carNameLabel;

	private bool hasFocus;

	public bool Available
	{
		get { return available; }
		private set { available = value; }
	}

	public bool Purchased 
	{ 
		get { return purchased; } 
		private set { purchased = value; }
	}

	public string CarName
	{
		get { return carNameLabel.text; }
	}

	public tk2dTextMesh CarNameLabel
	{
		get { return carNameLabel; }
	}

	private Animator animator;

	/// <summary>
	/// Caches the Animator and the name label before Start calls UpdateShader, which needs the
	/// Animator.
	/// </summary>
	void Awake()
	{
		animator = GetComponent<Animator>();
		hasFocus = false;
		carNameLabel = gameObject.GetComponentInChildren<tk2dTextMesh>();
	}

	void Start()
	{
		StringTable.ReplaceTextsInChildren(gameObject);

		UpdateShader();
	}

	/// <summary>
	/// hasFocus keeps repeated calls from restarting the tween, and stopping any running tween
	/// first keeps a scale-down and a scale-up from running together.
	/// </summary>
	public void OnGainFocus()
	{
		if(!hasFocus)
		{
			hasFocus = true;
			iTween.Stop(gameObject);
			iTween.ScaleTo(gameObject, Vector3.one * focusedScale, animationTime);
		}
	}

	public void OnLoseFocus()
	{
		if(hasFocus)
		{
			hasFocus = false;
			iTween.Stop(gameObject);
			iTween.ScaleTo(gameObject, Vector3.one * notFocusedScale, animationTime);
		}
	}

	private void UpdateShader()
	{
		// Unavailability outranks purchase: a car with available false and purchased true still
		// gets notAvailableShader.
		Shader shaderToUse = purchasedShader;

		if(!available)
		{
			shaderToUse = notAvailableShader;
			animator.enabled = false;
		}
		else if(!purchased)
		{
			shaderToUse = notPurchasedShader;
			animator.enabled = false;
		}
		else
		{
			animator.enabled = true;
		}
		
		foreach(Renderer renderer in carRenderers)
		{
			// Reading renderer.material gives each renderer its own material instance, so the
			// shader change affects only this car.
			renderer.material.shader = shaderToUse;
		}
	}

	public void OnPurchased()
	{
		Purchased = true;
		UpdateShader();
	}

	public void OnAvailable()
	{
		Available = true;
		UpdateShader();
	}
}
