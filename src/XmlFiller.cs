/*
 * Builds the lms object model from XML documents that XmlWmTool loads by name. Test sets are read
 * recursively with their subsets and test headers. A test's questions and answers are loaded
 * later, once per test, by ReadTestFromXmlNode, which also merges in questions from joint tests.
 * Statement sets are read on demand and shuffled.
 */
using System;
using lms;
using UnityEngine;

public class XmlFiller
{
	public static TestSet CreateTestSet(String rootTestSetId) 
	{
		XMLNode rootNodeFromXml = XmlWmTool.GetXmlNode(rootTestSetId);
		// Only the first TestSet element under the root is used, and the tree below it is built
		// with no parent.
		XMLNode testSetNodeFromFirstRootNode = rootNodeFromXml.GetNode("lms.TestSet>0");
		
		return testSet(null, testSetNodeFromFirstRootNode);
	}

	private static TestSet testSet(TestSet parent, XMLNode testSetNode)
	{
		TestSet ts = new TestSet();
		ts.id = testSetNode.GetValue("@id");
		ts.name = testSetNode.GetValue("@name");
		ts.ord = testSetNode.GetValue("@ord");
		ts.parent = parent;
		// Recursion gives every subset this set as its parent. A missing subsets or tests element
		// leaves that list empty.
		XMLNodeList subsetsList = testSetNode.GetNodeList("subsets>0>lms.TestSet");
		if (subsetsList!=null)
		{
			foreach(XMLNode subsetNode in subsetsList)	ts.subsets.Add(XmlFiller.testSet(ts,subsetNode));
		}
		XMLNodeList testsList = testSetNode.GetNodeList("tests>0>lms.Test");
		if (testsList!=null)
		{
			foreach(XMLNode testNode in testsList)	ts.tests.Add(XmlFiller.test(ts,testNode));
		}
		return ts;
	}
	private static lms.Test test(TestSet testSet, XMLNode testNode)
	{
		// Only header attributes are read here. Questions stay empty and readed stays false until
		// ReadTestFromXmlNode runs.
		return new lms.Test(testNode.GetValue("@id"))
		{
			name = testNode.GetValue("@name")
			,ord = testNode.GetValue("@ord")
			,answerSetId = testNode.GetValue("@answerSetId")
			,testSetId = testNode.GetValue("@testSetId")
			,visualType = testNode.GetValue("@visualType")
			,productId = testNode.GetValue("@productId")
			,sageParams = testNode.GetValue("@sageParams")
			,testSet = testSet
		};
	}

	public static StatementSet statementSet(String statementSetId)
	{
		// An empty or null id returns null without reading any document.
		if (string.Empty.Equals(statementSetId) || (statementSetId == null)) return null;
		StatementSet s =new StatementSet();
		XMLNode xmlRoot = XmlWmTool.GetXmlNode("statementsets/"+statementSetId);
		XMLNode statementSetNode = xmlRoot.GetNode("lms.StatementSet>0");
		s.id = statementSetNode.GetValue("@id");
		s.name = statementSetNode.GetValue("@name");
		XMLNodeList statementsNodes = statementSetNode.GetNodeList("items>0>lms.Statement");
		// A set with no items element makes statementsNodes null and gives an empty set.
		if (statementsNodes != null)
		foreach(XMLNode statementNode in statementsNodes)
		{
			s.statements.Add(statementNode.GetValue("@content"));
		}
		s.statements.Shuffle();
		return s;
	}
	
	public static void ReadTestFromXmlNode(lms.Test test)
	{
		// The readed flag limits this to one run per test, so repeated calls do not append the
		// questions twice.
		if (test.readed ) return;
		
		XMLNode testNode = GetTestXmlNode(test.id);
		test.answerSetId = testNode.GetValue("lms.Test>0>@answerSetId");
		AddQuestions(test, testNode, test.id);
		
		XMLNodeList jointTestNodes =testNode.GetNodeList("lms.Test>0>mix>0>lms.TestJoint");
		if (jointTestNodes!=null)
		{
			foreach (XMLNode j in jointTestNodes)
			{
				Debug.Log("dodany joint");
				// A joint test's questions are loaded from "tests/" plus its test2Id attribute,
				// but are owned by this test.
				AddQuestions(test, null , j.GetValue("@test2Id"));
			}
		}
		// Shuffling happens after all sources are merged, so joint questions are mixed in with the
		// test's own.
		test.questions.Shuffle();
		test.readed = true;
	}
	
	static XMLNode GetTestXmlNode(string testId)
	{
		return XmlWmTool.GetXmlNode("tests/"+testId);
	}

	public static void AddQuestions(lms.Test destinationTest, XMLNode testNode, string fromTestId)
	{
		if (testNode == null) 
			testNode = GetTestXmlNode(fromTestId);
		XMLNodeList questionsNodes = testNode.GetNodeList("lms.Test>0>questions>0>lms.Question");
		if (questionsNodes!=null)
		{
			foreach (XMLNode q in questionsNodes)
			{
				destinationTest.questions.Add(question(destinationTest, q));
			}
		}
	}
	
	private static lms.Question question(Test test, XMLNode questionNode)
	{
		lms.Question q= new Question();
		q.id = questionNode.GetValue("@id");
		q.test = test;
		q.ord = questionNode.GetValue("@ord");
		q.content = questionNode.GetValue("@content");
		q.answerSetId = questionNode.GetValue("@answerSetId");
		XMLNodeList answersNodes = questionNode.GetNodeList("answers>0>lms.Answer");
		if (answersNodes!=null)
		{
			foreach (XMLNode a in answersNodes)
			{
				// Each answer keeps a link back to its question.
				q.answers.Add(Answer(q, a));
			}
		}
		return q;
	}
	
	private static lms.Answer Answer(Question question, XMLNode answerNode)
	{
		return new lms.Answer
		{
			id = answerNode.GetValue("@id")
				,question = question
				,ord = answerNode.GetValue("@ord")
				,content = answerNode.GetValue("@content")
		};
	}
}
