/*
 * Generates company names from a character-level Markov chain built from the sampleNames text
 * resource. Each line is lowercased; every run of MarkovOrder characters maps to a list of the
 * characters that followed it, with repeats, so frequent followers are picked more often, and '\0'
 * in a list marks a word end. GenerateName starts from a random key, appends random followers
 * until it draws '\0', then title-cases the result. Initialize must run before GenerateName, as
 * the table is empty until then.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Resources;
using System.IO;
using System.Text;
using System.Linq;
using System.Threading;
using System.Globalization;

public class NameGeneration : MonoBehaviour
{
		private Dictionary<string, List<char>> markovData = new Dictionary <string, List<char>> ();
		public int MarkovOrder = 3;
		System.Random random = new System.Random ();

		// Use this for initialization
		void Start ()
		{
				Initialize ();
		}

		// Initialize Markov Chain data
		void Initialize ()
		{
				List<string> names = new List<string> ();
		
				TextAsset textAssets = (TextAsset)Resources.Load ("sampleNames", typeof(TextAsset));
		
				StringReader reader = new StringReader (textAssets.text);
		
				string line;
				do {
						line = reader.ReadLine ();
						if (line != null) {
								names.Add (line.ToLower ());
								Debug.Log (line);
						}
				} while(line != null);

				AnalyzeData (names);
		}
	
		/*** GENERIC NEXT CHARACTER METHOD ****/
		private void AnalyzeData (List<string> inputData)
		{
				foreach (string line in inputData) {
						// Example with order 3: "acme" gives only x = 0, mapping "acm" to 'e'.
						for (int x = 0; x < line.Length - MarkovOrder; x++) {
								string subString = line.Substring (x, MarkovOrder);
				
								if (!markovData.ContainsKey (subString)) {
										// If this value is not contained in the dictionary,
										// create an entry and list for it.
										markovData.Add (subString, new List<char> ());
								}
								// Add the corresponding character to the dictionary.
								markovData [subString].Add (line [x + MarkovOrder]);
						}
			
						// Names no longer than MarkovOrder add nothing to the table.
						if (line.Length > MarkovOrder) {
				
								/*** HANDLE END OF WORD ***********/
								string lastLetters = line.Substring (line.Length - MarkovOrder, MarkovOrder);
				
								if (!markovData.ContainsKey (lastLetters)) {
										markovData.Add (lastLetters, new List<char> ());
								}
								// Continuing the example, "cme" gets '\0' as a follower.
								markovData [lastLetters].Add ('\0');
						}
				}
		}
	
		/// <summary>
		/// Title-cases each space-separated word and adds a space after every word, so the result
		/// ends in a space, which callers trim.
		/// </summary>
		string CapitalizeWord (string input)
		{
				CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
				TextInfo textInfo = cultureInfo.TextInfo;
		
				string[] array = input.Split (' ');
				StringBuilder builder = new StringBuilder ();
		
				foreach (string subStringWord in array) {
						builder.Append (textInfo.ToTitleCase (subStringWord) + " ");
				}
				
				return builder.ToString ();
		}
	
		public string GenerateName ()
		{
				StringBuilder name = new StringBuilder ();
		
				/*** PICK A RANDOM INITIAL STRING ********/
				List<string> initialSubStrings = new List<string>(markovData.Keys);
				// Any key can start a name, not only the start of a sample, so names may begin
				// mid-word.
				string substring = initialSubStrings [random.Next (initialSubStrings.Count)];
				
				name.Append (substring);
		
				char c;
				do {
						// Each new tail is a run that appeared in a sample either followed by a
						// character or at its end, so the lookup always finds a key.
						List<char> nextChars = markovData [substring];
						c = nextChars [random.Next (nextChars.Count)];
			
						if (c != '\0') {
								name.Append (c);
								// The new state is the last MarkovOrder characters of the name
								// built so far.
								substring = name.ToString ().Substring (name.ToString ().Length - MarkovOrder, MarkovOrder);
						}
				} while(c != '\0');
		
				return CapitalizeWord (name.ToString ());
		}
}
