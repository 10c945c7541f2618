using System;
using UnityEngine;
using LanteNo;

/// <summary>Example-only scenes: the fill-bar minigame and the LanteNo library's short example.</summary>
public static class Examples
{
	public static void BuildMinigame() { }
	public static void RunLanteNo(Host host) { }
}
