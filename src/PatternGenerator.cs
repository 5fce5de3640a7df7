/*
 * Parses CSV pattern text into lists grouped by difficulty and draws a random unlocked pattern for
 * the game's current difficulty. ParsePatternsCsv must run before the other calls. The text is
 * walked from its last line upward, and each header line is followed by the row lines above it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PatternGenerator {
	private static readonly string PATTERN_START_TOKEN = "Pattern";
	
	List<List<Pattern>> patternsByDifficulty;	
	
	public PatternGenerator () {
		
	}
	
	public void ParsePatternsCsv (string patternText) {
		string[] patternsLines = patternText.Split (new char[]{'\n'});
		
		patternsByDifficulty = new List <List <Pattern>> ();
		
		// Scans from the last index down to index 2, so indexes 0 and 1 are never read. The rows
		// of a header are the non-empty lines above it, back to the previous header or index 2,
		// taken in reverse order.
		for (int i = patternsLines.Length - 1; i >= 2;) {
			if (patternsLines[i].StartsWith (PATTERN_START_TOKEN)) {
				Pattern createdPattern = ParsePattern (patternsLines, ref i);
				
				// Grows the outer list until the difficulty index exists. Difficulty 3 with one
				// list adds three, leaving the skipped levels empty.
				while (createdPattern.difficulty + 1 > patternsByDifficulty.Count) {
					patternsByDifficulty.Add (new List <Pattern> ());
				}
				
				patternsByDifficulty[createdPattern.difficulty].Add (createdPattern);
			} else {
				--i;
			}
		}
	}
	
	private Pattern ParsePattern (string[] patternlines, ref int patternIndex) {
		Pattern pattern = new Pattern ();
		
		string[] infoLine = patternlines[patternIndex].Split (new char[]{','});
		// Header fields 1 and 3 hold the unlock score and the difficulty. A field that fails to
		// parse leaves 0.
		int.TryParse (infoLine[1], out pattern.unlockScore);
		int.TryParse (infoLine[3], out pattern.difficulty);
		
		--patternIndex;
		pattern.itemLines = ParsePatternItemLines (patternlines, ref patternIndex);
		
		return pattern;
	}
	
	private List<ItemLines> ParsePatternItemLines (string[] patternlines, ref int patternIndex) {
		// Each row's first field is a wait after the previous row, stored as a running total.
		// Waits 0, 0.5, 0.5 become times 0, 0.5, 1.0. Empty lines are skipped.
		float totalTime = 0;
		List <ItemLines> lines = new List<ItemLines>();
		
		while (patternIndex >= 2 && !(patternlines[patternIndex].StartsWith (PATTERN_START_TOKEN))) {
			if (patternlines[patternIndex].Trim ().Length != 0) {
				lines.Add (ParseItemLine (patternlines[patternIndex], ref totalTime));
			}
			--patternIndex;
		}
		
		return lines;
	}
	
	private ItemLines ParseItemLine (string itemLineString, ref float time) {
		string[] stringValues = itemLineString.Split (new char[]{','});
		
		float waitTime = 0;
		// A wait that fails to parse counts as 0.
		float.TryParse (stringValues[0], out waitTime);
		
		time += waitTime;
		
		string[] names = new string[Game.COLUMNS_COUNT];
		for (int i = 0; i != Game.COLUMNS_COUNT; ++i) {
			// Strips the _Good and _Bad suffixes. Each row needs COLUMNS_COUNT fields after the
			// wait.
			names[i] = stringValues[i + 1].Replace ("_Good", String.Empty).Replace ("_Bad", String.Empty);
		}
		
		return new ItemLines (time, names);
	}
	
	public Pattern GetPatternByDificult () {
		int dif = Game.GetInstance ().difficulty;
		bool found = false;
		Pattern returnedPattern = new Pattern ();	
		
		// Keeps drawing random patterns at this difficulty. A drawn pattern whose unlockScore is
		// at most sessionBestScore gets unlocked. If none can be unlocked, the loop does not end.
		while (!found) {
			int rnd = UnityEngine.Random.Range (0, patternsByDifficulty [dif].Count);
			
			if (patternsByDifficulty[dif][rnd].unlockScore <= Game.GetInstance ().sessionBestScore) {
				patternsByDifficulty[dif][rnd].locked = false;
			}
			
			if (!patternsByDifficulty[dif][rnd].locked) {
				found = true;
				returnedPattern = patternsByDifficulty[dif][rnd];
			}
		}
		
		return returnedPattern;
	}
	
	public List<List <Pattern>> GetPatternsLists () {
		return patternsByDifficulty;
	}
}
