/*
 * Describes one test: header fields read from XML, its questions once they are loaded, and best
 * and last scores kept in Preferences under keys built from the id. Availability helpers read
 * productId, and GetStatementSet supplies the distractor statements.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace lms
{
	public class Test
	{
		public TestSet testSet;
		//	variables
		public string id;
		public string ord;
		public string name;
		public string answerSetId;
		public string testSetId;
		public string visualType;
		public string productId;
		public string sageParams;
		public bool readed;
		public RandomList<Question> questions;
		public List<string> jointTestsIds;
		
		public float lastResult;
		public float bestResult;
		public string answerValues;
		
		public StatementSet dynamicStatementSet;
		
		public int level;
		
		public Test(string id)
		{
			questions = new RandomList<Question>();
			jointTestsIds = new List<string>();
			readed = false;
			this.id = id;
			// id is assigned first because the preference keys are built from it. A test that was
			// never scored reads 0.
			bestResult = Preferences.GetFloat(bestKey(), 0);
			lastResult = Preferences.GetFloat(lastKey(), 0);
		}

		public static string questionMark = "questionMark";
		public static string visualTypeCutSprite = "visualTypeCutSprite";
		public override string ToString()
		{
			return "[lms.Test]" +
				"id: " + id +
					" name: " + name +
					" testSetId: " + testSetId +
					" answerSetId: " + answerSetId +
					" visualType: " + visualType +
					" questions: " + questions.Count();
		}

		public String bestKey()
		{
			// With id "7" the key is "lms.test.7bestResult", since no separator follows the id.
			return "lms.test."+id+"bestResult";
		}
		public string lastKey()
		{
			return "lms.test."+id+"lastResult";
		}
		
		
		public void SaveHiScores(float p)
		{
			// The best score only ever rises, while the last score is overwritten on every call.
			if (bestResult<p)
			{
				bestResult = p;
				Preferences.SetFloat(bestKey(), bestResult);
			}
			lastResult = p;
			Preferences.SetFloat(lastKey (), lastResult);
		}
		
		internal bool FullVersionOnly()
		{
			// The full version unlocks everything. Otherwise "free" or the literal text "null" is
			// open, and any other productId, including a null reference, locks the test.
			if (App.IsFullVersion()) return false;
			if ("free".Equals(productId)) return false;
			return !"null".Equals(productId);
		}
		
		internal bool Soon()
		{
			return "#soon".Equals(productId);
		}
		
		internal bool IsVisualType(string p)
		{
			// Returns false when visualType is null; p itself must not be null.
			return p.Equals(visualType);
		}

		internal StatementSet GetStatementSet()
		{
			// A dynamic set takes priority. Otherwise the set is read from XML by answerSetId,
			// which gives null when that id is empty or null.
			if (dynamicStatementSet != null) return dynamicStatementSet;
			return XmlFiller.statementSet(answerSetId);
		}
	}
}
