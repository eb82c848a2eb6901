/*
 * Shows a TestSet's name on a TextMesh, which is found among the children on first use when none
 * was assigned beforehand.
 */
using lms;
using UnityEngine;

public class TestSetView : MonoBehaviour
{
	public TestSet testSet;

	public TextMesh textMesh;
	public string nameofTestSet;

	public void SetTestSet(TestSet testSet)
	{
		this.testSet = testSet;
		this.nameofTestSet = testSet.name;
		if (this.textMesh == null) this.textMesh = (TextMesh)this.GetComponentInChildren(typeof(TextMesh));
		this.textMesh.text = testSet.name;
	}

	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
