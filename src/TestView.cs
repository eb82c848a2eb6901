/*
 * Shows a test's name, its last and best scores, and an availability label, all filled in by
 * Validate.
 */
using lms;
using UnityEngine;

public class TestView : MonoBehaviour
{
	public lms.Test test;
	public TextMesh testName;
	public TextMesh scoreBest;
	public TextMesh scoreLast;

	public void SetTest(lms.Test test)
	{
		this.test =test;
		
		Validate();
	}

	public void Validate()
	{
		// Child TextMeshes are matched by object name, inactive ones included. "fullVersionLabel"
		// reads "very soon" for Soon tests and the translated full-version text for locked tests;
		// otherwise it is left blank.
		foreach (TextMesh textMesh in GetComponentsInChildren<TextMesh>(true))
		{
			if (textMesh.name.Equals("name") ) textMesh.text = this.test.name;
			if (textMesh.name.Equals("scoreLast") ) textMesh.text = Localizator.translate ("#last")+": " + this.test.lastResult;
			if (textMesh.name.Equals("scoreBest") ) textMesh.text = Localizator.translate ("#best")+": " + this.test.bestResult;
			if (textMesh.name.Equals("fullVersionLabel") ) 
			{
				if (this.test.Soon())
					textMesh.text = "very soon" ;
				else if (this.test.FullVersionOnly())
					textMesh.text = Localizator.translate ("#fullVersion") ;
				else textMesh.text = string.Empty;
			}
		}
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
