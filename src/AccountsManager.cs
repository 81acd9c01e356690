/*
 * Keeps three save profiles in one text file in the app's persistent data folder, and mirrors them
 * in three static 16-slot arrays. On Awake the file is seeded with default values if it is absent,
 * then parsed into the arrays. getValue reads values by name, changeValue edits the active
 * profile's slot in memory only, and UpdateText rewrites the whole file from the arrays.
 * deleteProfile resets one profile to defaults, writes the file and parses it again so memory and
 * disk agree. The file and the arrays share a fixed layout: 17 lines per profile, slot index equal
 * to line index, with the "**" line closing each block.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Linq;

public class AccountsManager : MonoBehaviour {

	/// <summary>
	/// Singleton reference; the first instance to wake keeps it, and any later copy destroys its
	/// GameObject.
	/// </summary>
	public static AccountsManager instance = null;
	private string filepath;

	private string[] linesInFile;
	/// <summary>
	/// Each slot holds the result of splitting one "Name&gt;value" line on '&gt;', so [i][0] is the
	/// name and [i][1] the value; slots 0–15 follow the order listed in changeValue. Only [1] is
	/// read or written by the other methods.
	/// </summary>
	public static string[][] playerOne = new string[16][];
    public static string[][] playerTwo = new string[16][];
	public static string[][] playerThree = new string[16][];
	int once = 0;

	public string variable;
	public string newVal;
	public int number;

	void Awake()
	{
		// Destroy only takes effect at the end of the frame and the method does not return here,
		// so the steps below still run for a second instance.
		if (instance == null) {
			instance = this;
		} else {
			Destroy (gameObject);
		}

		filepath = Application.persistentDataPath + "/accountsInfo.txt";

		// The default file has to exist before ReadStoreInfo runs, because File.ReadAllLines
		// throws when the file is missing.
		if (!File.Exists (filepath)) {
			initWrite ();
			ReadStoreInfo ();
		} else {
			ReadStoreInfo ();
		}
	}
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Writes the default file: the 17-line template repeated once per profile, giving 3 × 17 = 51
	/// lines.
	/// </summary>
	void initWrite()
	{
		//make new file
		using(File.Create(filepath)) { }

		//write stats of notebook
		string[] a1 = {
			"Chapter>----"
			,"Checkpoint>New Game"
			,"Time>0"
			,"Ebook1>false"
			,"Ebook2>false"
			,"Ebook3>false"
			,"Ebook4>false"
			,"Ebook5>false"
			,"Ebook6>false"
			,"ChapterItem1>false"
			,"ChapterItem2>false"
			,"ChapterItem3>false"
			,"ChapterItem4>false"
			,"ChapterItem5>false"
			,"ChapterItem6>false"
			,"Highest>-1"
			,"**"
		};
		// Sized 51 = 3 × a1.Length; a longer template would overrun this array with an
		// IndexOutOfRangeException.
		string[] a = new string[51];

		int counter = 0;
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < a1.Length; j++) {
				a [counter] = a1 [j];
				counter++;
			}
		}
		// WriteAllLines replaces the empty file created above with the 51 template lines.
		File.WriteAllLines(filepath, a);
	}

	/// <summary>
	/// Parses the file line by line; part selects which profile array is filled (1, 2 or 3) and
	/// advances on each line containing '*', so the "**" line closes a block. countHolderOne is the
	/// next slot index, so a value lands in a slot by its position among the matched lines, not by
	/// its name. Lines after the third block fall through the switch and are ignored.
	/// </summary>
	void ReadStoreInfo()
	{
		linesInFile = File.ReadAllLines(filepath);

		int part = 1;
		// ebook and chapterItem hold the number the next Ebook or ChapterItem line must contain;
		// they only advance on a match, so those lines must appear in order 1 to 6.
		int ebook = 1;
		int chapterItem = 1;
		int countHolderOne = 0;
		// countHolderTwo counts the block resets done so far: 0 before profile two, 1 before
		// profile three. It makes each reset run once, on the first line of the new block.
		int countHolderTwo = 0;

		foreach (string line in linesInFile) {
			switch (part) {
			//gets stats of player one
			case 1:
				// The '>' in "Chapter>" keeps ChapterItem lines out of this branch, since in them
				// "Chapter" is followed by "Item". In a default-layout block, "ChapterItem2>true"
				// fails the earlier tests and matches "ChapterItem" + 2 when chapterItem is 2,
				// storing ["ChapterItem2","true"] at slot 10.
				if (line.Contains ("Chapter>")) {
					playerOne[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("Checkpoint>")) {
					playerOne[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("Time>")) {
					playerOne[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("Ebook" + ebook)) {
					playerOne[countHolderOne] = line.Split ('>');
					countHolderOne++;
					ebook++;
				} else if(line.Contains ("ChapterItem" + chapterItem)) {
					playerOne[countHolderOne] = line.Split ('>');
					countHolderOne++;
					chapterItem++;
				} else if(line.Contains ("Highest")) {
					playerOne[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("*")) {
					// An unmatched line without '*' is skipped and takes no slot.
					part++;
				}
				break;
			//gets stats of player two
			case 2:
				// Runs on the first line of block two only; resetting the counters lets profile
				// two's lines fill its array from slot 0.
				if (countHolderTwo < 1) {
					countHolderOne = 0;
					ebook = 1;
					chapterItem = 1;
					countHolderTwo++;
				}
				if (line.Contains ("Chapter>")) {
					playerTwo[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("Checkpoint>")) {
					playerTwo[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("Time>")) {
					playerTwo[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("Ebook" + ebook)) {
					playerTwo[countHolderOne] = line.Split ('>');
					countHolderOne++;
					ebook++;
				} else if(line.Contains ("ChapterItem" + chapterItem)) {
					playerTwo[countHolderOne] = line.Split ('>');
					countHolderOne++;
					chapterItem++;
				} else if(line.Contains ("Highest")) {
					playerTwo[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("*")) {
					part++;
				}
				break;
			//gets stats of player three
			case 3:
				// The countHolderTwo < 2 test fires once more, on block three's first line,
				// because block two's reset has already raised the count to 1.
				if (countHolderTwo < 2) {
					countHolderOne = 0;
					ebook = 1;
					chapterItem = 1;
					countHolderTwo++;
				}
				if (line.Contains ("Chapter>")) {
					playerThree[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("Checkpoint>")) {
					playerThree[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("Time>")) {
					playerThree[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("Ebook" + ebook)) {
					playerThree[countHolderOne] = line.Split ('>');
					countHolderOne++;
					ebook++;
				} else if(line.Contains ("ChapterItem" + chapterItem)) {
					playerThree[countHolderOne] = line.Split ('>');
					countHolderOne++;
					chapterItem++;
				} else if(line.Contains ("Highest")) {
					playerThree[countHolderOne] = line.Split ('>');
					countHolderOne++;
				} else if(line.Contains ("*")) {
					part++;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Saves all three profiles from the arrays, so changes made by changeValue reach disk only
	/// through this call. Each a-array gets 17 lines: 16 rebuilt from slot values plus "**". The
	/// three arrays are then joined into the 51 lines that replace the file.
	/// </summary>
	public void UpdateText()
	{
		// Length 16 + 1 = 17 leaves room for the "**" line at index 16.
		string[] a1 = new string[playerOne.Length + 1];
		string[] a2 = new string[playerTwo.Length + 1];
		string[] a3 = new string[playerThree.Length + 1];
		// Names are rebuilt from the index rather than taken from [i][0]. Ebook lines use i − 2
		// and ChapterItem lines i − 8, so i = 3 gives "Ebook1" and i = 14 gives "ChapterItem6".
		// Every slot 0–15 must be filled, since each is read at [1].
		for (int i = 0; i < 17; i++) {
			if (i == 16) {
				a1 [i] = "**";
				a2 [i] = "**";
				a3 [i] = "**";
			} else if (i == 0) {			//chapter
				a1 [i] = "Chapter>" + playerOne[i][1];
				a2 [i] = "Chapter>" + playerTwo[i][1];
				a3 [i] = "Chapter>" + playerThree[i][1];
			} else if (i == 1) {			//checkpoint
				a1 [i] = "Checkpoint>" + playerOne[i][1];
				a2 [i] = "Checkpoint>" + playerTwo[i][1];
				a3 [i] = "Checkpoint>" + playerThree[i][1];
			} else if (i == 2) {			//time
				a1 [i] = "Time>" + playerOne[i][1];
				a2 [i] = "Time>" + playerTwo[i][1];
				a3 [i] = "Time>" + playerThree[i][1];
			} else if (i > 2 && i < 9) {		//Ebooks
				a1 [i] = "Ebook" + (i-2) + ">" + playerOne[i][1];
				a2 [i] = "Ebook" + (i-2) + ">" + playerTwo[i][1];
				a3 [i] = "Ebook" + (i-2) + ">" + playerThree[i][1];
			} else if (i > 8 && i < 15) {		//ChapterItem
				a1 [i] = "ChapterItem" + (i-8) + ">" + playerOne[i][1];
				a2 [i] = "ChapterItem" + (i-8) + ">" + playerTwo[i][1];
				a3 [i] = "ChapterItem" + (i-8) + ">" + playerThree[i][1];
			} else if (i == 15) {		//Highest
				a1 [i] = "Highest>" + playerOne[i][1];
				a2 [i] = "Highest>" + playerTwo[i][1];
				a3 [i] = "Highest>" + playerThree[i][1];
			}
		}

		// Joins the blocks: indices 0–16 come from a1, 17–33 from a2 at i − 17, and 34–50 from a3
		// at i − 34. For example, i = 20 takes a2[3], profile two's Ebook1 line.
		string[] a = new string[a1.Length + a2.Length + a3.Length];
		for(int i = 0; i < a.Length; i++){
			if(i < 17){
				a[i] = a1[i];
			}else if(i > 16 && i < 34){
				a[i] = a2[i-17];
			}else{
				a[i] = a3[i-34];
			}
		}
		File.WriteAllLines(filepath, a);
	}

	public void changeValue(string variableToChange, string newValue, int number){
		//0 = chapter
		//1 = checkpoint
		//2 = time
		//3-8 = ebooks
		//9-14 = chapteritems
		//15 = highest reached
		int variableNum = 0;
		// Maps a field name and a number from 1 to 6 to a slot, then writes newValue into that
		// slot of the profile chosen by ProfileManager.instance.userAccount. "Chapter" is tested
		// first and then checked for "Item", so "ChapterItem" with number 3 maps to 11, while
		// plain "Chapter" maps to 0. The number is not used for Chapter, Checkpoint, Time or
		// Highest.
		if(variableToChange.Contains("Chapter")){
			if(variableToChange.Contains("Item")){
				switch(number){
				case 1:
					variableNum = 9;
					break;
				case 2:
					variableNum = 10;
					break;
				case 3:
					variableNum = 11;
					break;
				case 4:
					variableNum = 12;
					break;
				case 5:
					variableNum = 13;
					break;
				case 6:
					variableNum = 14;
					break;
				}
			}else{
				variableNum = 0;
			}
		}else if(variableToChange.Contains("Checkpoint")){
			variableNum = 1;
		}else if(variableToChange.Contains("Time")){
			variableNum = 2;
		}else if(variableToChange.Contains("Ebook")){
			switch(number){
			case 1:
				variableNum = 3;
				break;
			case 2:
				variableNum = 4;
				break;
			case 3:
				variableNum = 5;
				break;
			case 4:
				variableNum = 6;
				break;
			case 5:
				variableNum = 7;
				break;
			case 6:
				variableNum = 8;
				break;
			}
		}else if(variableToChange.Contains("Highest")){
			variableNum = 15;
		}
		// Only the in-memory array changes here; call UpdateText afterwards to save it. If the
		// account matches none of the three cases, nothing is written.
		switch (ProfileManager.instance.userAccount) {
		case ProfileManager.UserAccount.Account01:
			playerOne [variableNum][1] = newValue;
			break;
		case ProfileManager.UserAccount.Account02:
			playerTwo [variableNum][1] = newValue;
			break;
		case ProfileManager.UserAccount.Account03:
			playerThree [variableNum][1] = newValue;
			break;
		}
	}

	//returns the variable and can call functions for either player or item
	// ex: (variable, 2, 2) returns 2nd player's " ChapterItem2 "
	public string getValue(string variable, int playerNum, int number){
		// Matching is exact and case-sensitive, unlike the Contains checks in changeValue, so
		// "Ebook" works but "Ebook1" falls to the default. An unknown name, a player number
		// outside 1–3 or an item number outside 1–6 returns the string "NaN" rather than throwing.
		// For example, ("Ebook", 3, 4) returns playerThree[6][1].
		switch(variable){
		case "Chapter":
			switch(playerNum){
			case 1:
				return playerOne[0][1];
			case 2:
				return playerTwo[0][1];
			case 3:
				return playerThree[0][1];
			default:
				return "NaN";
			}
		case "Checkpoint":
			switch(playerNum){
			case 1:
				return playerOne[1][1];
			case 2:
				return playerTwo[1][1];
			case 3:
				return playerThree[1][1];
			default:
				return "NaN";
			}
		case "Time":
			switch(playerNum){
			case 1:
				return playerOne[2][1];
			case 2:
				return playerTwo[2][1];
			case 3:
				return playerThree[2][1];
			default:
				return "NaN";
			}
		case "Ebook":
			switch(playerNum){
			case 1:
				switch(number){
				case 1:
					return playerOne[3][1];
				case 2:
					return playerOne[4][1];
				case 3:
					return playerOne[5][1];
				case 4:
					return playerOne[6][1];
				case 5:
					return playerOne[7][1];
				case 6:
					return playerOne[8][1];
				default:
					return "NaN";
				}
			case 2:
				switch(number){
				case 1:
					return playerTwo[3][1];
				case 2:
					return playerTwo[4][1];
				case 3:
					return playerTwo[5][1];
				case 4:
					return playerTwo[6][1];
				case 5:
					return playerTwo[7][1];
				case 6:
					return playerTwo[8][1];
				default:
					return "NaN";
				}
			case 3:
				switch(number){
				case 1:
					return playerThree[3][1];
				case 2:
					return playerThree[4][1];
				case 3:
					return playerThree[5][1];
				case 4:
					return playerThree[6][1];
				case 5:
					return playerThree[7][1];
				case 6:
					return playerThree[8][1];
				default:
					return "NaN";
				}
			default:
				return "NaN";
			}
		case "ChapterItem":
			switch(playerNum){
			case 1:
				switch(number){
				case 1:
					return playerOne[9][1];
				case 2:
					return playerOne[10][1];
				case 3:
					return playerOne[11][1];
				case 4:
					return playerOne[12][1];
				case 5:
					return playerOne[13][1];
				case 6:
					return playerOne[14][1];
				default:
					return "NaN";
				}
			case 2:
				switch(number){
				case 1:
					return playerTwo[9][1];
				case 2:
					return playerTwo[10][1];
				case 3:
					return playerTwo[11][1];
				case 4:
					return playerTwo[12][1];
				case 5:
					return playerTwo[13][1];
				case 6:
					return playerTwo[14][1];
				default:
					return "NaN";
				}
			case 3:
				switch(number){
				case 1:
					return playerThree[9][1];
				case 2:
					return playerThree[10][1];
				case 3:
					return playerThree[11][1];
				case 4:
					return playerThree[12][1];
				case 5:
					return playerThree[13][1];
				case 6:
					return playerThree[14][1];
				default:
					return "NaN";
				}
			default:
				return "NaN";
			}
		case "Highest":
			switch(playerNum){
			case 1:
				return playerOne[15][1];
			case 2:
				return playerTwo[15][1];
			case 3:
				return playerThree[15][1];
			default:
				return "NaN";
			}
		default:
			return "NaN";
		}
	}

	/// <summary>
	/// Resets one profile to defaults while keeping the other two. Each b-array is built like the
	/// arrays in UpdateText, but for the chosen player every line comes from the template a1
	/// instead of the stored values. The file is written and then read again by ReadStoreInfo,
	/// which refreshes the static arrays so the deleted profile's in-memory values become the
	/// defaults too.
	/// </summary>
	public void deleteProfile(int playerNum){
		//make new file
		using(File.Create(filepath)) { }

		// Same template as initWrite; each line's index must match the slot layout, because b[i] =
		// a1[i] copies by position.
		string[] a1 = new string[]{
			"Chapter>----"
			,"Checkpoint>New Game"
			,"Time>0"
			,"Ebook1>false"
			,"Ebook2>false"
			,"Ebook3>false"
			,"Ebook4>false"
			,"Ebook5>false"
			,"Ebook6>false"
			,"ChapterItem1>false"
			,"ChapterItem2>false"
			,"ChapterItem3>false"
			,"ChapterItem4>false"
			,"ChapterItem5>false"
			,"ChapterItem6>false"
			,"Highest>-1"
			,"**"
		};
		string[] b1 = new string[playerOne.Length + 1];
		string[] b2 = new string[playerTwo.Length + 1];
		string[] b3 = new string[playerThree.Length + 1];

		for(int i = 0; i < 17; i++){
			if (i == 16) {
				b1[i] = "**";
				b2[i] = "**";
				b3[i] = "**";
			} else if (i == 0) {			//chapter
				// The log message is written once per call, during the i == 0 pass.
				switch (playerNum) {
				case 1:
					b1 [i] = a1 [i];
					b2 [i] = "Chapter>" + playerTwo[i][1];
					b3 [i] = "Chapter>" + playerThree[i][1];
					Debug.Log ("Deleted player 1 info");
					break;
				case 2:
					b1 [i] = "Chapter>" + playerOne[i][1];
					b2 [i] = a1 [i];
					b3 [i] = "Chapter>" + playerThree[i][1];
					Debug.Log ("Deleted player 2 info");
					break;
				case 3:
					b1 [i] = "Chapter>" + playerOne[i][1];
					b2 [i] = "Chapter>" + playerTwo[i][1];
					b3 [i] = a1 [i];
					Debug.Log ("Deleted player 3 info");
					break;
				}
			} else if (i == 1) {			//checkpoint
				switch (playerNum) {
				case 1:
					b1 [i] = a1 [i];
					b2 [i] = "Checkpoint>" + playerTwo[i][1];
					b3 [i] = "Checkpoint>" + playerThree[i][1];
					break;
				case 2:
					b1 [i] = "Checkpoint>" + playerOne[i][1];
					b2 [i] = a1 [i];
					b3 [i] = "Checkpoint>" + playerThree[i][1];
					break;
				case 3:
					b1 [i] = "Checkpoint>" + playerOne[i][1];
					b2 [i] = "Checkpoint>" + playerTwo[i][1];
					b3 [i] = a1 [i];
					break;
				}
			} else if (i == 2) {			//time
				switch (playerNum) {
				case 1:
					b1 [i] = a1 [i];
					b2 [i] = "Time>" + playerTwo[i][1];
					b3 [i] = "Time>" + playerThree[i][1];
					break;
				case 2:
					b1 [i] = "Time>" + playerOne[i][1];
					b2 [i] = a1 [i];
					b3 [i] = "Time>" + playerThree[i][1];
					break;
				case 3:
					b1 [i] = "Time>" + playerOne[i][1];
					b2 [i] = "Time>" + playerTwo[i][1];
					b3 [i] = a1 [i];
					break;
				}
			} else if (i > 2 && i < 9) {		//Ebooks
				switch (playerNum) {
				case 1:
					b1 [i] = a1 [i];
					b2 [i] = "Ebook" + (i-2) + ">" + playerTwo[i][1];
					b3 [i] = "Ebook" + (i-2) + ">" + playerThree[i][1];
					break;
				case 2:
					b1 [i] = "Ebook" + (i-2) + ">" + playerOne[i][1];
					b2 [i] = a1 [i];
					b3 [i] = "Ebook" + (i-2) + ">" + playerThree[i][1];
					break;
				case 3:
					b1 [i] = "Ebook" + (i-2) + ">" + playerOne[i][1];
					b2 [i] = "Ebook" + (i-2) + ">" + playerTwo[i][1];
					b3 [i] = a1 [i];
					break;
				}
			} else if (i > 8 && i < 15) {		//ChapterItem
				switch (playerNum) {
				case 1:
					b1 [i] = a1 [i];
					b2 [i] = "ChapterItem" + (i-8) + ">" + playerTwo[i][1];
					b3 [i] = "ChapterItem" + (i-8) + ">" + playerThree[i][1];
					break;
				case 2:
					b1 [i] = "ChapterItem" + (i-8) + ">" + playerOne[i][1];
					b2 [i] = a1 [i];
					b3 [i] = "ChapterItem" + (i-8) + ">" + playerThree[i][1];
					break;
				case 3:
					b1 [i] = "ChapterItem" + (i-8) + ">" + playerOne[i][1];
					b2 [i] = "ChapterItem" + (i-8) + ">" + playerTwo[i][1];
					b3 [i] = a1 [i];
					break;
				}
			} else if (i == 15) {		//Highest
				switch (playerNum) {
				case 1:
					b1 [i] = a1 [i];
					b2 [i] = "Highest>" + playerTwo[i][1];
					b3 [i] = "Highest>" + playerThree[i][1];
					break;
				case 2:
					b1 [i] = "Highest>" + playerOne[i][1];
					b2 [i] = a1 [i];
					b3 [i] = "Highest>" + playerThree[i][1];
					break;
				case 3:
					b1 [i] = "Highest>" + playerOne[i][1];
					b2 [i] = "Highest>" + playerTwo[i][1];
					b3 [i] = a1 [i];
					break;
				}
			}
		}
		// Same 17-line block join as in UpdateText, giving 51 lines.
		string[] a = new string[b1.Length + b2.Length + b3.Length];
		for(int i = 0; i < a.Length; i++){
			if(i < 17){
				a[i] = b1[i];
			}else if(i > 16 && i < 34){
				a[i] = b2[i-17];
			}else{
				a[i] = b3[i-34];
			}
		}
		File.WriteAllLines(filepath, a);
		// Without this second parse the arrays would still hold the deleted profile's old values,
		// and a later UpdateText would write them back to the file.
		ReadStoreInfo ();
	}
}
