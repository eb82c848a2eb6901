/*
 * A MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class ToyView : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
