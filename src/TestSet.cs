/*
 * One node of a test tree, holding child subsets, the tests it contains and a link to its parent.
 * Both constructors create the two lists empty, so callers can add to them at once. hasSubsets
 * reports whether any child exists.
 */
using System;
using System.Collections.Generic;

public class TestSet {
	public List<TestSet> subsets;
	public List<lms.Test> tests;
	
	public string id;
	public TestSet parent;
	public string type;
	public string ord;
	public string name;
	
	public TestSet () {
		subsets = new List<TestSet> ();
		tests = new List<lms.Test> ();
	}
	
	public TestSet(String id, TestSet parent, String type, String ord, String name) {
		subsets = new List<TestSet>();
		tests = new List<lms.Test>();
		this.id = id;
		this.parent = parent;
		this.type = type;
		this.ord = ord;
		this.name = name;
	}

	public bool hasSubsets(){
		return subsets.Count>0;
	}
}
