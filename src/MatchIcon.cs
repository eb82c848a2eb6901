/*
 * Marks a sprite as a question or an answer in a match, and links it to its paired icon and its
 * EmittedGo.
 */
using UnityEngine;

public class MatchIcon : MonoBehaviour
{
	public bool isAnswer;
	
	public MatchIcon answerIcon;
	
	public EmittedGo emittedGo;
	
	public void Start()
	{
		this.emittedGo = GetComponent(typeof(EmittedGo)) as EmittedGo;
	}


	internal bool IsOnPaired()
	{
			return true;
	}
}
