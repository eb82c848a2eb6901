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

	/// <summary>
	/// Child TextMeshes are matched by GameObject name; unmatched names are left untouched.
	/// </summary>
	public void Validate()
	{
		Component[] _a = GetComponentsInChildren<TextMesh>(true);
		foreach (Component _ in _a)
		{
			if (_.name.Equals("name") ) (_ as TextMesh).text = this.test.name;
			if (_.name.Equals("scoreLast") ) (_ as TextMesh).text = Localizator.translate ("#last")+": " + this.test.lastResult;
			if (_.name.Equals("scoreBest") ) (_ as TextMesh).text = Localizator.translate ("#best")+": " + this.test.bestResult;
			if (_.name.Equals("fullVersionLabel") ) 
			{
				// "Soon" takes precedence over the full-version lock label.
				if (this.test.Soon())
					(_ as TextMesh).text = "very soon" ;
				else if (this.test.FullVersionOnly())
					(_ as TextMesh).text = Localizator.translate ("#fullVersion") ;
				else (_ as TextMesh).text = string.Empty;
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
