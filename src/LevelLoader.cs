using UnityEngine;

/// <summary>
/// Paged level picker. The last page shows the "to be continued" entry, and levels past the one
/// after the last won are locked.
/// </summary>
public class LevelLoader : MonoBehaviour {
	
	public GUISkin levelLoaderSkin;
	public int totalLevels;
	public int levelsPerPage;
	public int leftBorder;
	public int topBorder;
	
	public int levelsGridHeight;
	public int spacingGridPaging;
	public int pagingButtonsHeight;
	public int gridColumns;
	
	public AudioClip click;
	public AudioClip block;
	
	public float originalWidth = 480f;
	public float originalHeight = 320f;
	
	//This is an array for selection stings
	string[] selectionStrings;
	
	int actualLevel;
	int starsNumber;
	int levelToGo;
	
	int actualPage;
	
	int lastLevelWon;
	// Total stars have collected by player
	int totalStars;
	
	int lastPage;
	bool turnPage;
	
	bool evenLevels;
	
	string lblLevel;
	string lblLock;
	string lblStars;
	string lblCredits;
	
	Vector3 scale = new Vector3();
	
	void Start () {
		
		audio.volume = PlayerPrefs.GetFloat("SfxVolume");
		
		// When levels fill the pages exactly, an extra page holds only the credits entry. With 20
		// levels at 5 per page, lastPage is 5. With 22, lastPage is 5 and its credits entry
		// follows 2 levels.
		if(totalLevels % levelsPerPage == 0)
		{
			 // + 1 Is for the credits page
			lastPage = (totalLevels / levelsPerPage)+1;
			evenLevels = true;
		}
		else
		{
			lastPage = Mathf.CeilToInt((float)totalLevels / levelsPerPage);
			evenLevels = false;
		}

		string language = Application.systemLanguage.ToString();
		
		if(language == "Spanish")
		{
			lblLevel = "Nivel";
			lblLock = "Bloqueado";
			lblStars = "Estrellas";
			lblCredits = "Continuará...";
		}
		else
		{
			lblLevel = "Level";
			lblLock = "Lock";
			lblStars = "Stars";
			lblCredits = "To be continued...";
		}

		// A stored last-played level chooses the opening page; 0 falls back to the last won level.
		levelToGo = PlayerPrefs.GetInt("LastLevelPlayed");
		// creates the array with the selection strings of the levels
		selectionStrings = new string[levelsPerPage];
		
		getLevels();
		
		totalStars = 0;
		
		// Only levels up to the last won one count toward the total stars.
		for(int i = 1; i <= lastLevelWon; i++)
		{
			totalStars += PlayerPrefs.GetInt("Stars_L" + i);
		}
	}

	/// <summary>
	/// Rebuilds selectionStrings for the page that holds levelToGo, or lastLevelWon when levelToGo
	/// is 0. It consumes levelToGo.
	/// </summary>
	void getLevels()
	{
		lastLevelWon = PlayerPrefs.GetInt("LastLevelWon");
		
		// Is for know the actual level following the player levels progress 
		if (levelToGo == 0)
		{
			actualLevel = lastLevelWon;
		}
		else
		{
			actualLevel = levelToGo;
			levelToGo = 0;
		}
		
		//Which page is going to start
		actualPage = levelPage();
		
		int levelsInPage = levelsPerPage;
		
		//Is the last page
		if(actualPage == lastPage)
		{
			// How many levels are in the last page
			if(!evenLevels)
			{
				// Levels left over on the last page. With 22 levels at 5 per page and lastPage 5,
				// that is 5 - (25 - 22) = 2.
				levelsInPage = levelsPerPage - ((levelsPerPage * lastPage) - totalLevels);
			}
			// Empty selection strings
			for(int i = 0; i < levelsPerPage; i++)
			{
				selectionStrings[i] = string.Empty;
			}
			// If levels are even we use the position 0 of the selection strings. Else we use the last position that is choosen with levelsInPage variable
			if(evenLevels)
			{
				selectionStrings[0] = lblCredits;
				return;
			}
			else
			{
				// The credits entry goes in the slot right after the last real level. That slot
				// exists only because the page is not full.
				selectionStrings[levelsInPage] = lblCredits;
			}
		}
		
		// Get the first level to start that page
		int firstLevelofPage = levelsPerPage * (actualPage - 1);
		
		int levelToCreate = firstLevelofPage + 1;
	
		for (int i = 0; i < levelsInPage; i++)
		{
			starsNumber = PlayerPrefs.GetInt("Stars_L" + levelToCreate); 
			
			// Only the level right after the last won one is playable beyond the ones already won.
			if(levelToCreate <= (lastLevelWon + 1))
			{
				selectionStrings[i] = lblLevel + " " + levelToCreate + " " + lblStars + " " + starsNumber;
			}
			else
			{
				selectionStrings[i] = lblLevel + " " + levelToCreate + " " + lblLock;
			}
			
			levelToCreate++;
		}
	}

	void OnGUI () 
	{	
		GUI.skin = levelLoaderSkin;
		
		float buttonWidth = originalWidth - leftBorder * 2;
		
		//Is for create the selection grid
		int selectionResult = 0;
		int levelOfGame;
		
		turnPage = false;
		
		// Level number shown in grid cell 0 of the current page.
		int firstLevelofPage = levelsPerPage * (actualPage - 1) + 1;
		
		
		
		// Highlights the last won level when it falls on this page, so that cell is preselected on
		// every redraw.
		if (lastLevelWon >= firstLevelofPage && lastLevelWon <= (firstLevelofPage + levelsPerPage))
		{
			selectionResult = lastLevelWon - firstLevelofPage;
		}

		// Scale the screen to a defined resolution
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		// The grid is laid out in a 480x320 space and stretched to the screen, so the matrix must
		// be restored afterwards.
		var svMat = GUI.matrix; // save current matrix

		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		GUILayout.BeginArea(new Rect(leftBorder, topBorder, buttonWidth, levelsGridHeight + spacingGridPaging + pagingButtonsHeight));
		
		selectionResult = GUI.SelectionGrid(new Rect(0, 0, buttonWidth, levelsGridHeight), selectionResult, selectionStrings, gridColumns, "button");
		
		GUILayout.BeginArea(new Rect(0, levelsGridHeight + spacingGridPaging, buttonWidth, pagingButtonsHeight));
		
		GUILayout.BeginHorizontal();
		
		if(GUILayout.Button("<<", "button"))
		{
			turnPage = true;
			
			if(actualPage == 1)
			{
				audio.PlayOneShot(block,PlayerPrefs.GetFloat("SfxVolume"));
			}
			else
			{
				// I'm trying to jump to the last level of Previous Page
				levelToGo = ( (levelsPerPage * (actualPage - 1)) -1);
				
				getLevels();
			}
		}
		
		if(GUILayout.Button(">>", "button"))
		{
			turnPage = true;
			
			if(actualPage == lastPage)
			{
				audio.PlayOneShot(block, PlayerPrefs.GetFloat("SfxVolume"));
			}
			else
			{
				// On page 2 with 5 per page this gives 14, which is on page 3.
				levelToGo = (levelsPerPage * (actualPage + 1) - 1);
				getLevels();
			}
		}
		
		GUILayout.Label ("x " + totalStars );
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndArea();
		
		GUILayout.EndArea();
		
		// Recover scaling
		GUI.matrix = svMat; // restore matrix
		
		//Pass the selection result to Application.LoadLevel
		if(GUI.changed)
		{
			levelOfGame = firstLevelofPage + selectionResult;
			if(!turnPage)
			{
				// The cell index maps straight to a level number, so scene names must follow the
				// pattern Stage1, Stage2 and so on.
				if(levelOfGame <= (lastLevelWon + 1))
				{
					audio.PlayOneShot(click,PlayerPrefs.GetFloat("SfxVolume"));
					Application.LoadLevel("Stage" + levelOfGame);
				}
				else
				{
					audio.PlayOneShot(block,PlayerPrefs.GetFloat("SfxVolume"));
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the first page whose span covers actualLevel, capped at lastPage. With 5 per page,
	/// level 5 gives page 2 and level 4 gives page 1.
	/// </summary>
	int levelPage()
	{
		int numberPage = 0;
		
		do
		{
			numberPage++;
		}
		while((levelsPerPage *numberPage) - actualLevel <= 0);
		
		if(numberPage > lastPage)
		{
			numberPage = lastPage;
		}
		
		return numberPage;
	}
}
