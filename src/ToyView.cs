using UnityEngine;

/// <summary>
/// Marker component for toy objects.
/// </summary>
public class ToyView : MonoBehaviour
{
	public ToyView()
	{
	}

	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
