using UnityEngine;

/// <summary>
/// Read-only display data for a car, filled in the inspector.
/// </summary>
public class AdditionalCarInfo : MonoBehaviour {

	[SerializeField]
	private string carName;
	[SerializeField]
	private int carValue;
	[SerializeField]
	private SpriteRenderer carIcon;
	

	// Use this for initialization
	void Start() {
	
	}
	
	// Update is called once per frame
	void Update() {
	
	}

    public string CarName {
        get { return carName; }
    }

    public int CarValue {
        get { return carValue; }
    }

    public SpriteRenderer CarIcon {
        get { return carIcon; }
    }

}
