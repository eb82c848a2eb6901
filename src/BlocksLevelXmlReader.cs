/*
 * Turns a level file into a list of blocks on the board grid. The file's data node holds
 * comma-separated numbers, one per cell, read row by row from the top. 0 means an empty cell, and
 * 1 to 15 each encode one colour and one size.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class BlocksLevelXmlReader
{
	public static string GetLevelDigits(string levelFileName)
	{
		XMLNode xmlNode = XmlWmTool.GetXmlNode("levels/"+levelFileName);
		XMLNode node = xmlNode.GetNode("map>0>layer>0>data>0");
		return node.GetValue("_text");		
	}
	
	public static IList<MetaBlock> CheckLevelXml(string fileName)
	{
		IList<MetaBlock> metaBlocks = new List<MetaBlock>();
		string levelDigits = GetLevelDigits(fileName);
		
		string[] split = levelDigits.Split(new char[]{','});
		int row = 15;
		int col = -9;
		BlocksSage.howMuch = 0;
		
		foreach (string digit in split) {
			string newDigit = digit.Trim();
			if (!"0".Equals(newDigit))
			{
				Block.BlockColor blockColor = Block.BlockColor.red;
				Block.Kind kind = Block.Kind.h1;
				// Size repeats every three codes: 1, 4, 7, 10 and 13 are h1, the second code of
				// each triple is h2 and the third is h3. Any non-zero code outside 1 to 15 keeps
				// the red h1 defaults.
				if ("1".Equals(newDigit) || "4".Equals(newDigit) || "7".Equals(newDigit) || "10".Equals(newDigit) || "13".Equals(newDigit))
					kind = Block.Kind.h1;
				if ("2".Equals(newDigit) || "5".Equals(newDigit) || "8".Equals(newDigit) || "11".Equals(newDigit) || "14".Equals(newDigit))
					kind = Block.Kind.h2;
				if ("3".Equals(newDigit) || "6".Equals(newDigit) || "9".Equals(newDigit) || "12".Equals(newDigit) || "15".Equals(newDigit))
					kind = Block.Kind.h3;
				
				// Colour follows the triple: 1-3 black, 4-6 blue, 7-9 green, 10-12 red and 13-15
				// yellow, so code 8 is a green h2.
				if ("1".Equals(newDigit) || "2".Equals(newDigit) || "3".Equals(newDigit))
					blockColor = Block.BlockColor.black;
				if ("4".Equals(newDigit) || "5".Equals(newDigit) || "6".Equals(newDigit))
					blockColor = Block.BlockColor.blue;
				if ("7".Equals(newDigit) || "8".Equals(newDigit) || "9".Equals(newDigit))
					blockColor = Block.BlockColor.green;
				if ("10".Equals(newDigit) || "11".Equals(newDigit) || "12".Equals(newDigit))
					blockColor = Block.BlockColor.red;
				if ("13".Equals(newDigit) || "14".Equals(newDigit) || "15".Equals(newDigit))
					blockColor = Block.BlockColor.yellow;
				
				metaBlocks.Add(MetaBlock.Get(col, row, kind, blockColor));
			}
			// Every entry, empty or not, moves one cell on. Past column 9 the column drops back by
			// boardCols (10 - 19 = -9) and the row goes down, giving 19 columns from -9 to 9 and
			// rows counting down from 15.
			col++; if (col > 9) { col = col - BlocksLevelBoss.boardCols; row--; }
		}
		
		return metaBlocks;
	}
}
