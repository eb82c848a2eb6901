/*
 * Maps a test set id to its source: two ids get sets built in code, and any other id is passed to
 * XmlFiller.
 */
using UnityEngine;

namespace lms
{
	public class Lms
	{
		
		public Lms ()
		{
		
		}
		
		internal static TestSet GetTestSet (string testSetId)
		{
			if ("doublePuzzle".Equals(testSetId)) {
				return DoublePuzzleTool.DynamicTestSet(testSetId);
			} 
			if ("polishOrtography".Equals(testSetId)) {
				return PolishOrtographyTool.DynamicTestSet(testSetId);
			} 
			return XmlFiller.CreateTestSet(testSetId);
		}
	}
}
