/*
 * Runs the playing page of a balloon-popping game built on the Welrotec display layer. OnShow
 * builds the first level, then an ENTER_FRAME handler at 30 frames per second drives the rest of
 * play. Pressing a balloon highlights its group of same-coloured orthogonal neighbours. Releasing
 * over a group of two or more queues it in cascadeArray, and runCascade pops those balloons a few
 * at a time. sortGrid then closes the gaps, removes emptied columns and sends prizes from emptied
 * cells to slots along the ground. The flags flagCheck, flagDrop, flagMove and flagPCascade,
 * together with the gamePhase string, tell mainFrameHandle which steps to run on each frame.
 * Pause, level-up and game-over windows are made from linked prefabs and closed through the public
 * Close...handle methods.
 */
using Welrotec.Core.Display; 
using Welrotec.Core.Utils;
using System.Collections;
using System;
using Welrotec.Core.Events;  
using Welrotec.Core.Tweens;
using LitJson;
using UnityEngine;

public class MainPage : PageInterface
{
	public Welrotec.Core.Particle.FireCracker FireCracker_link; 
	private DisplayObjectContainer particleSprite;
	private bool Show_ad = false;
	private int level_ad = 0;
	/// <summary>
	/// Backing field for level; it stays -1 until buildLevel first assigns it.
	/// </summary>
	private int _level = -1;
	/// <summary>
	/// Score before the last assignment; the score setter uses it to choose the size of each tween
	/// step.
	/// </summary>
	private int BeforeScore = 0;
	private int _score = 0;
	/// <summary>
	/// Becomes true once the current score has passed the stored high score, so the new-record tip
	/// is shown at most once per page instance.
	/// </summary>
	private bool newRecord = false;
	
	private int BeforeHighScore = 0;
	private int _highScores = 0; 
	
	public GameScoreScript ScoreNum;
	public GameScoreScript LevelNum; 
	public SimpleButton PausedBtn;
	public SimpleButton SoundBtn;
	public MovieClip SoundMc;
	
	public DisplayObjectContainer ScoreTxt;
	public DisplayObjectContainer LevelTxt; 
	
	public balloon balloon_link;
	public prize prize_link;
	public bubble bubble_link;
	public star star_link;
	public PopScoreStyle PopScoreStyle_link;
	public SmallTip SmallTip_link;
	public mcTip mcTip_link;
	public LevelUp LevelUp_link;
	public GameOver GameOver_link;
	public PausedWin PausedWin_link;
	
	/// <summary>
	/// Live popup instances; PressHandle ignores input while any of them is non-null.
	/// </summary>
	private PausedWin PausedWin_Object;
	private GameOver GameOver_Object;
	private LevelUp LevelUp_Object; 
	
	/// <summary>
	/// Phase restored by resumeGame when it is called with no argument.
	/// </summary>
	private string storephase = string.Empty;
	/// <summary>
	/// Values set in this class are "pick", "start", "levelintro", "cascade", "interim" and
	/// "upsell"; mainFrameHandle does work only for "cascade", while "pick" is the phase in which
	/// releases can pop balloons.
	/// </summary>
	private string gamePhase = "pick";
	
	/// <summary>
	/// Level number used to build boards; displayStats increments it, and startGame and the restart
	/// path reset it to 1.
	/// </summary>
	private int levelon = 1;
	/// <summary>
	/// Full grid size in cells, columns by rows; the live column count is tracked separately in
	/// dynamicWidth.
	/// </summary>
	private int boardWidth = 10;
	private int boardHeight = 12;
	private bool isOverBool = false;
	private bool gamePause = false;
	private int depth = 100;
	private int prizedepth = 30000;
	
	private float prizeSpeed = 3.0f;
	/// <summary>
	/// Horizontal offset added to column targets; compressBoard grows it by margin for each removed
	/// column.
	/// </summary>
	private float boostX = 0;
	/// <summary>
	/// Number of balloons runCascade pops per tick, chosen by cascadePop from the group size.
	/// </summary>
	private int cascadenum = 1;
	private int cascadegap = 1;
	/// <summary>
	/// Horizontal centre used by releasePrize to lay out the ground slots.
	/// </summary>
	private float boardMiddleX = 0.0f;
	/// <summary>
	/// Number of columns still on the board; compressBoard decrements it, and loops over live
	/// columns stop at it.
	/// </summary>
	private int dynamicWidth;
	/// <summary>
	/// Cell pitch is balloonWidth + margin = 48, used for every grid-to-pixel conversion.
	/// </summary>
	private float balloonWidth = 46.0f;
	private float balloonHeight = 46.0f;
	private float margin = 2.0f;
	private int numPrizePics = 17;
	private bool flagMeter = false;
	private bool flagCheck = false;
	private bool flagDrop = false;
	private bool flagMove = false;
	private bool flagLevEnd = false;
	private bool flagPCascade = false; 
	/// <summary>
	/// Number of balloon colours; buildBoard picks frames 1..balloonsOn.
	/// </summary>
	private int balloonsOn = 0;
	/// <summary>
	/// Rows in which prizes may spawn, from prizemin up to prizemax - 1, set per level in
	/// buildLevel.
	/// </summary>
	private int prizemin = 0;
	private int prizemax = 0;
	private int rowRange = 0;
	private float prizeBotDis = 47.0f;
	private float groundy = 584.0f;
	/// <summary>
	/// Point value of the next pop; popBalloons adds 2 before each balloon, so a cascade of 3 earns
	/// 2 + 4 + 6 = 12, and a press or release resets it.
	/// </summary>
	private int tempScore = 0;
	private int cascadetimer = 0;
	private int soundcount = 0;
	private int displaystattimer = 0;
	private int balloonsremain = 0;
	/// <summary>
	/// Counts frames between prize launches; with pOffbetween = 2, cascadePrizes launches one prize
	/// every third frame.
	/// </summary>
	private int pOffTimer = 0;
	private int pOffbetween = 2;
	/// <summary>
	/// Number of bonus timers still pending; the last popBonus to run moves on to the next level.
	/// </summary>
	private int _bonusCount = 0;
	private bool mouseHold = false;  
	/// <summary>
	/// Action chosen when popBoard empties the board; runCascade reads it after the end-of-level
	/// cascade.
	/// </summary>
	private string afterpBoard = string.Empty;
	/// <summary>
	/// Rows of cells indexed [row, col]; a cell holds a balloon, the int 0 from a preset, or a gap
	/// or zero object placed by popping and sorting.
	/// </summary>
	private Welrotec.Core.Utils.Array boardOnStage;
	/// <summary>
	/// Grid parallel to boardOnStage that holds a prize or null per cell; a prize is released when
	/// its cell becomes gap or zero.
	/// </summary>
	private Welrotec.Core.Utils.Array prizeOnStage;
	private ArrayList fishRam;
	private ArrayList prizesFalling;
	/// <summary>
	/// One ground slot per column; releasePrize fills them, and checkWin needs every slot non-null.
	/// </summary>
	private ArrayList prizesOnBottom;
	private ArrayList highLightGroup = new ArrayList();
	private ArrayList cascadeArray;
	private ArrayList bbBalloons; 
	/// <summary>
	/// Balloons that sortGrid moved to a new row; dropColumns animates them and removes each one as
	/// it arrives.
	/// </summary>
	private ArrayList dropBalloons = new ArrayList();
	private DisplayObjectContainer board;
	private DisplayObjectContainer starHoot;
	/// <summary>
	/// Stars and launched prizes that moveParticles moves each frame until they expire.
	/// </summary>
	private ArrayList particlesOnStage = new ArrayList();
	/// <summary>
	/// Divisor for easing moves: each frame a piece moves about 1/7 of its remaining distance.
	/// </summary>
	private float compSpeed = 7.0f;
	/// <summary>
	/// Last pressed balloon, highlighted again after a cascade settles.
	/// </summary>
	private balloon mouseOverBal;
	/// <summary>
	/// Set by runCascade after a restart cascade; moveParticles rebuilds level 1 once no particles
	/// remain.
	/// </summary>
	private bool restartlev = false;
	private balloon balloonHighlight;
	private float map_x = 25.0f;
	private float map_y = 100.0f;
	
	/// <summary>
	/// Setter also tweens the level display toward the new value.
	/// </summary>
	public int level 
	{
		get { return _level; }
		set 
		{
			_level = value;
			LevelNum.TweenToNumber (_level , null);
		}
	}

	/// <summary>
	/// Decreases, including resets to 0, show on the display at once and are clamped at 0;
	/// increases are tweened.
	/// </summary>
	public int score 
	{
		get { return _score; }
		set 
		{
			BeforeScore = _score;
			_score = value; 
			if( BeforeScore > _score )
			{
				BeforeScore = _score;
				if( _score <= 0 )
				{
					BeforeScore = _score = 0;
				}
				ScoreNum.setNumber (_score);
				return;
			}
			// The tween steps by a thirtieth of the gain, at least 5: a rise from 0 to 300 steps
			// by 10, and a rise of 60 steps by 5.
			int addNum = (_score - BeforeScore)/30; 
			if( addNum < 5 )
			{
				addNum = 5;
			}
			
			Hashtable paraHash = new Hashtable ();
			paraHash.Add ("addNum", addNum );
			ScoreNum.TweenToNumber (_score, paraHash); 
			if( _score > highScores )
			{ 
			
				// When the stored high score is 0, the record is marked without a tip, so only
				// beating a real earlier score shows "New Record".
				if( newRecord == false )
				{
					if(highScores == 0)
					{
						newRecord = true;
					}
					
					if( newRecord == false )
					{
						showNewRecord(); 
					}
				}
		  
				highScores = _score; 
			}
		}
	}
	
	/// <summary>
	/// Only stores the value; loading and saving go through GameData elsewhere.
	/// </summary>
	public int highScores
	{
		get { return _highScores; }
		set 
		{
			BeforeHighScore = _highScores; 
			_highScores = value; 
		}
	}

    /// <summary>
    /// Marks the record as reached, then shows a centred tip on the "win" sorting layer.
    /// </summary>
    public void showNewRecord()
    {
		newRecord = true;
        Hashtable paraHash = new Hashtable();
        paraHash.Add("offY", -15f);
        paraHash.Add("fontWidth", 16f);
        paraHash.Add("sortLayer", "win");
        paraHash.Add("sortId", 21);
        paraHash.Add("scale", 1.1f);
        paraHash.Add("rowWidth", 1000f);
        paraHash.Add("align", Welrotec.Core.Fonts.ImageText.alignCenter);

        ShowTip("font1", "HighScore,New Record!", paraHash); 
    } 
	 
	/// <summary>
	/// Adds the pause and sound buttons, shows the sound icon at frame 1 for sound on and frame 2
	/// for sound off, and builds the "Level:" and "Score:" labels before the number displays are
	/// initialised.
	/// </summary>
	public void OnInit(int PAGE_INDEX)
	{
		base.OnInit( PAGE_INDEX );
		if (GameData.getInstance().earn_gem != 0 && !publicMethods.CheckEarnTime())
		{
		}
		 
		addChild (PausedBtn , false);
		addChild (SoundBtn , false); 
		SoundMc.init (1,2, false , false, null );
		SoundMc.GetComponent<Renderer>().sortingLayerName = "GroundLayer";
		SoundMc.GetComponent<Renderer>().sortingOrder = 2;
		if(GameData.getInstance().sound == true)
		{
			SoundMc.gotoAndStop(1); 
		}else
		{ 
			SoundMc.gotoAndStop(2); 
		}  
        
		Welrotec.Core.Fonts.ImageText Text1 = stage.GetInstantiateObject("Font") as Welrotec.Core.Fonts.ImageText;
		LevelTxt.addChild (Text1, true);   
        Hashtable paraHash = new Hashtable();
		paraHash.Add("offY", -18f );
		paraHash.Add("fontWidth", 16f);
		paraHash.Add("sortLayer", "GroundLayer");
		paraHash.Add("sortId", 3); 
		paraHash.Add("align", Welrotec.Core.Fonts.ImageText.alignCenter);
		Text1.Init("font1", "Level:" , paraHash );
		 
		
		Welrotec.Core.Fonts.ImageText Text2 = stage.GetInstantiateObject("Font") as Welrotec.Core.Fonts.ImageText;
		ScoreTxt.addChild(Text2, true); 
		paraHash = new Hashtable();
		paraHash.Add("offY", -18f );
		paraHash.Add("fontWidth", 16f);
		paraHash.Add("sortLayer", "GroundLayer"); 
		paraHash.Add("sortId", 3);
		paraHash.Add("align", Welrotec.Core.Fonts.ImageText.alignCenter);
		Text2.Init("font1", "Score:" , paraHash );
   
		ScoreNum.init ();
		LevelNum.init ();
	}
	
	/// <summary>
	/// Runs its setup only on the first show, guarded by init, so the handlers are registered once.
	/// </summary>
	public void OnShow(Hashtable Para)
	{  
		if( init == false )
		{ 
			PageName = "MainPage"; 
			init = true;
			base.OnShow( Para ); 
			
			// starHoot must exist before displayStart, because popping balloons spawns stars into
			// it.
			starHoot = stage.GetObject().gameObject.AddComponent<Welrotec.Core.Display.DisplayObjectContainer>();
			addChild(starHoot, true);
			starHoot.name = "starHoot";
			starHoot.x = map_x;
			starHoot.y = map_y; 
			setFishRam(); 
			
			displayStart(); 
			
			//start page frame
			framerate = 30;
			// The frame handler runs the whole game loop; the buttons react on mouse up.
			addEventListener (Welrotec.Core.Events.Event.ENTER_FRAME , new EventHandlerFunction (mainFrameHandle)); 
			PausedBtn.addEventListener (Welrotec.Core.Events.MouseEvent.MOUSE_UP, new EventHandlerFunction (PausedHandle)); 
			SoundBtn.addEventListener (Welrotec.Core.Events.MouseEvent.MOUSE_UP, new EventHandlerFunction (SoundHandle)); 
		}
	}
	 
	/// <summary>
	/// Flips the saved sound setting, keeps the icon frame in step with it, and then applies the
	/// choice.
	/// </summary>
	public void SoundHandle ()
	{
		Sound.PlaySound(GameConfig.ButtonClip);  
		GameData.getInstance ().sound = !GameData.getInstance ().sound;  
		if(GameData.getInstance().sound == true)
		{
			SoundMc.gotoAndStop(1); 
		}else
		{ 
			SoundMc.gotoAndStop(2); 
		} 		
		SoundSelectHandle (); 
	}
  
	/// <summary>
	/// Acts only when the game is not paused; the button is dimmed and disabled until
	/// ClosePausedWinhandle resumes play.
	/// </summary>
	public void PausedHandle ()
	{
		if(gamePause == false)
		{
			Sound.PlaySound(GameConfig.ButtonClip);
			gamePause = true;
			PausedBtn.alpha = 0.6f;
			PausedBtn.mouseEnabled = false;
			
			showPauseWin(); 
		} 
	}
	
	/// <summary>
	/// show Paused Window
	/// </summary>
	private void showPauseWin()
	{
		// Saves the current score before the window opens, so leaving from the pause window keeps
		// it.
		GameData.getInstance().saveHighSore( GameData.getInstance().scoreMode_Index , score , true );
		
		PausedWin_Object = UnityEngine.Object.Instantiate( PausedWin_link );
		addChild (PausedWin_Object , false);
		PausedWin_Object.init( level ); 
	}
	 
	/// <summary>
	/// Close button handle
	/// </summary>
	public void ClosePausedWinhandle( string Type )
	{
		if( PausedWin_Object != null )
		{
			PausedWin_Object.Dispose();
			PausedWin_Object = null;
		}
		
		if( Type.Equals( "resume" ) )
		{
			//resume 
			gamePause = false;
			PausedBtn.alpha = 1;
			PausedBtn.mouseEnabled = true;
		}else
		{
			//back Menu
			stage.BackToPage( GameConfig.MENU_INDEX );
		}
	} 
	
	/// <summary>
	/// Steps run in a fixed order: the cascade tick, then the game-over check, the drop and
	/// column-slide animations, the prize launch and the particles. A pause stops all of them,
	/// particles included.
	/// </summary>
	public void mainFrameHandle ()
	{
		if( gamePause )
		{
			return;
		} 
		 
		if (gamePhase == "pick")
		{
		}else
		if( gamePhase == "cascade") 
		{
			runCascade();
		}else	
		if( gamePhase == "interim")
		{ 
		}
		 
		// flagCheck is set in the same call in which runCascade finishes, so the check sees the
		// board just after sortGrid.
		if (flagCheck) 
		{    
			checkGameOver();
		}

		if (flagDrop)
		{
			dropColumns();
		}

		if (flagMove)
		{
			moveColumns();
		}
		
		if (flagPCascade)
		{
			cascadePrizes();
		}

		moveParticles();
	} 
	
	/// <summary>
	/// Builds a random order of 1..10 by taking a random remaining entry each time; Random.Range
	/// with int bounds excludes the maximum, so every index is valid. spawnPrizes uses entry i as
	/// the fish frame for column i, so the ten columns get different fish.
	/// </summary>
	private void setFishRam()
	{
		ArrayList fishList = new ArrayList (new int[]{1, 2, 3, 4, 5, 6, 7, 8, 9, 10});
		fishRam = new ArrayList();
		for (int i = 0; i < 10; i++)
		{
			int ranVal = UnityEngine.Random.Range(0, fishList.Count);
			fishRam.Add(fishList[ranVal]);
			fishList.RemoveAt(ranVal); 
		} 
	}

	private void displayStart()
	{
		gamePhase = "start";
		startGame();
	}
	
	/// <summary>
	/// Resets state and builds level 1, then loads the stored high score for the current mode; the
	/// score is reset first, so the high-score update in the score setter cannot fire from the
	/// reset.
	/// </summary>
	private void startGame()
	{
		isOverBool = false;
		this.gamePause = false;
		score = 0;
		levelon = 1; 
		setFishRam();
		buildLevel(levelon);
		
		highScores = GameData.getInstance().getHighScore( GameData.getInstance().scoreMode_Index ); 
		if (highScores != 0 && highScores > 0)
		{  
            Hashtable paraHash = new Hashtable();
            paraHash.Add("offY", -14f);
            paraHash.Add("fontWidth", 16f);
            paraHash.Add("sortLayer", "win");
            paraHash.Add("sortId", 21);
            paraHash.Add("rowWidth", 1000f);
            paraHash.Add("align", Welrotec.Core.Fonts.ImageText.alignCenter);

            ShowTip("font1", "you highscore " + highScores, paraHash);
		} 
	}
 
	/// <summary>
	/// Disposes every balloon and prize still in the grids, and the ground prizes when clearbot is
	/// set; it returns early before the first board exists.
	/// </summary>
	private void clearBoard(bool clearbot)
	{
		if (boardOnStage == null)
		{
			return;
		}
		
		balloon cBalloon = null;
		prize cPrize = null; 
		for (int i = 0; i < boardHeight; i ++)
		{
			for (int j = 0; j < boardWidth; j ++)
			{
				cBalloon = boardOnStage[i, j, typeof(balloon)] as balloon;
				if (cBalloon != null)
				{
					cBalloon.Dispose();
				}
				
				cPrize = prizeOnStage[i, j, typeof(prize)] as prize;
				if (cPrize != null)
				{
					cPrize.Dispose();
				}
			}
		}

		if (clearbot)
		{
			for (int i = 0; i < prizesOnBottom.Count; i++)
			{
				prize pr = prizesOnBottom[i] as prize;
				if (pr != null)
				{
					pr.Dispose();
				}
			}
		
		}

	}

	/// <summary>
	/// Rebuilds the page for a level: it clears the old board, resets the per-level lists and
	/// flags, sets colour count and prize rows, makes a new board container and fills it.
	/// </summary>
	private void buildLevel(int levelnum)
	{
		level = levelnum;
		clearBoard(true);
 
		boardMiddleX = 0.0f;
		prizesFalling = new ArrayList();
		prizesOnBottom = new ArrayList();
		boostX = 0.0f;
		dynamicWidth = boardWidth;
		this.flagMeter = false;
		this.flagCheck = false;
		this.flagDrop = false;
		this.flagMove = false;
		this.flagLevEnd = false;
		this.flagPCascade = false;
		
		// Levels 1-3 use 4 colours and later levels use 5. Prize rows move up by one per level:
		// level 1 gives 8..11 and level 3 gives 6..9.
		if (levelnum < 4)
		{
			balloonsOn = 4;
			prizemin = 8 - (levelnum - 1);
			prizemax = 12 - (levelnum - 1);

		}
		else
		{
			balloonsOn = 5;
			prizemin = 8 - (levelnum - 1);
			prizemax = 12 - (levelnum - 1);

		}
		
		// From level 8 prizemin would fall below 2 and becomes 1 or 2; from level 9 prizemax would
		// fall below 5 and becomes 4 or 5.
		if (prizemin < 2)
		{
			prizemin = 1 + UnityEngine.Random.Range(0, 2);

		}

		if (prizemax < 5)
		{
			prizemax = 4 + UnityEngine.Random.Range(0, 2);

		}

		 
		if( board != null )
		{ 
			board.Dispose();
			board = null;
		} 
		
		board = stage.GetObject().gameObject.AddComponent<Welrotec.Core.Display.DisplayObjectContainer>();
		addChild(board, true);
		board.name = "board";
		board.x = map_x;
		board.y = map_y;
		
		// Setting "levelintro" before buildBoard makes it skip its own prize spawn, so spawnPrizes
		// below runs once.
		gamePhase = "levelintro";
		buildBoard();
		showBubble("ltip", levelnum);
		spawnPrizes();
		// Switching to "pick" is what allows releases to pop balloons.
		resumeGame("pick");
		
		PausedBtn.alpha = 1;
		PausedBtn.mouseEnabled = true; 
		 
		if( GameData.getInstance().ShowMainAd == false )
		{
			//刚从GameEnd返回来
			GameData.getInstance ().HideAd (); 
		} 
	}

	private void resumeGame(string fphase = null)
	{
		if (fphase == null)
		{
			gamePhase = storephase;
		}else
		{
			gamePhase =  fphase;
		}
	
	}

	private void showBubble(string Type, int Num = 0)
	{
		bubble Bubble = UnityEngine.Object.Instantiate( bubble_link ); 
		addChild(Bubble, true); 

		Bubble.init();
		Bubble.setType(Type, Num); 
	} 
 
	/// <summary>
	/// Fills boardOnStage row by row with new balloons of random colour, or copies a preset, in
	/// which 0 leaves the cell empty and any other value is the balloon frame. A balloon's position
	/// is its column and row times the 48-pixel pitch.
	/// </summary>
	private void buildBoard(Welrotec.Core.Utils.Array presetBoard = null, bool dontreset = false, ArrayList presetPrizes = null)
	{
		if (presetBoard != null)
		{
			presetBoard.defaultsvalue = 0;
		}

		boardOnStage = new Welrotec.Core.Utils.Array(0, 0, null);
		boardOnStage.defaultsvalue = null;
		prizeOnStage = new Welrotec.Core.Utils.Array(0, 0, null);
		prizeOnStage.defaultsvalue = null;
		balloon cBalloon;

		for (int i = 0; i < boardHeight; i ++)
		{
			ArrayList newRow = new ArrayList();
			ArrayList prizeRow = new ArrayList();
			
			for (int j = 0; j < boardWidth; j ++)
			{
				if (presetBoard != null && (int)presetBoard[i, j, null] == 0)
				{
					newRow.Add(0);
				}

				else
				{
					cBalloon = UnityEngine.Object.Instantiate( balloon_link );
					board.addChild(cBalloon, true);
					cBalloon.name = "balloon" + depth;
					depth ++;
					cBalloon.init();
					
					if (presetBoard != null)
					{
						cBalloon.gotoAndStop( (int)presetBoard[i, j, null] );
					}else
					{
						cBalloon.gotoAndStop(UnityEngine.Random.Range(0, balloonsOn) + 1);
					}

					cBalloon.myRow = i;
					cBalloon.myCol = j;
					cBalloon.stopAnim();
					cBalloon.x = j * (balloonWidth + margin);
					
					if (presetBoard != null)
					{
						cBalloon.x = cBalloon.x + boostX; 
					}

					cBalloon.y = i * (balloonHeight + margin); 
					newRow.Add(cBalloon);
				}
				prizeRow.Add(null);
			}
			
			boardOnStage.Add(newRow);
			prizeOnStage.Add(prizeRow);
			
		}
		
		// For the 10 by 12 grid this gives 10*46 + 9*2 = 478 by 12*46 + 11*2 = 574.
		board.SetSourceWidth(boardWidth * balloonWidth + ((boardWidth - 1) * margin)); 
		board.SetSourceHeight(boardHeight * balloonHeight + ((boardHeight - 1) * margin)); 
		
		// Adds one empty ground slot per column; buildLevel gives a fresh list first, so there are
		// exactly boardWidth slots.
		for (int k = 0; k < boardWidth; k ++)
		{
			prizesOnBottom.Add(null);
		}

		if (!dontreset)
		{
			boardMiddleX = board.width / 2;
			dynamicWidth = boardWidth;  
			Sound.PlaySound(GameConfig.BeginClip);
		}


		if (gamePhase != "levelintro")
		{
			spawnPrizes(presetPrizes, presetBoard);
		}else
		{
			// During level intro the centre is (10*48 + 48) / 2 = 264, which replaces the
			// board.width / 2 set just above.
			boardMiddleX = (boardWidth * (balloonWidth + margin) + (balloonWidth + margin)) / 2;
		}

	}
	
	/// <summary>
	/// Places one prize per column in a random row from prizemin to prizemax - 1, or in the row
	/// given by the preset list, where 100 means no prize in that column. At level 1, rowRange is 4
	/// and rows 8..11 are possible.
	/// </summary>
	private void spawnPrizes(ArrayList pPrizes = null, Welrotec.Core.Utils.Array fixedB = null)
	{
		rowRange = prizemax - prizemin;
		int cRow = 0;
		for (int i = 0; i < boardWidth; i ++)
		{
			if ( pPrizes != null)
			{
				cRow = (int)pPrizes[i];
			}else
			{
				cRow = UnityEngine.Random.Range(0, rowRange) + prizemin;
			}
		   
			if (cRow != 100)
			{
				prize newPrize = UnityEngine.Object.Instantiate( prize_link );
				board.addChild(newPrize, true);
				newPrize.name = "prize" + prizedepth;
				prizedepth ++;
				newPrize.gotoAndStop((int)fishRam[i]);

				newPrize.x = i * (balloonWidth + margin);
				newPrize.y = cRow * (balloonHeight + margin);

				if ( fixedB != null)
				{
					newPrize.x = newPrize.x + boostX;
				} 

				prizeOnStage[cRow, i, null] = newPrize;
			}
		}
	}

	//---------------------------------------------
	// balloon function
	//---------------------------------------------
	public void PressHandle( balloon target_mc )
	{
		tempScore = 0; 
		
		if( PausedWin_Object != null || GameOver_Object != null || LevelUp_Object != null )
		{
			return;
		} 
		
		if( gamePause )
		{
			return;
		}
		highLightBalloon( target_mc ); 
		mouseHold = true;
	}
	
	/// <summary>
	/// Pops the highlighted group only if the pointer is still over it in "pick"; otherwise a
	/// wrong-move sound plays in "pick". cascadePop empties highLightGroup, so the loop below stops
	/// animation only when nothing was popped.
	/// </summary>
	public void ReleaseHandle()
	{
		tempScore = 0;
		if( gamePause )
		{
			return;
		}
		bool mouseOver = mouseOverHighLighted();
		if ( mouseOver && gamePhase == "pick")
		{
			cascadePop(highLightGroup);
		}else if (gamePhase == "pick")
		{
			Sound.PlaySound(GameConfig.WrongClip);
		}

		for (int i = 0; i < highLightGroup.Count; i ++)
		{
			( highLightGroup[i] as balloon ).stopAnim();
		}
  
		mouseHold = false;
	}
	
	/// <summary>
	/// 拖动ButtonRelease
	/// </summary>
	public void ReleaseoutHandle( balloon target_mc )
	{
		tempScore = 0;
		if( gamePause )
		{
			return;
		}
		
		for(int i = 0 ; i < highLightGroup.Count ; i++)
		{
			( highLightGroup[i] as balloon ).stopAnim();
		}
		
		mouseHold = false;
		
		stopHighlight( target_mc ); 
	}

	/// <summary>
	/// Skipped while the mouse is held; otherwise it stops either the current group or the group
	/// found fresh around thisBal.
	/// </summary>
	public void stopHighlight(balloon thisBal)
	{
		if (!mouseHold)
		{
			ArrayList tbList;
			if (balloonHighlight == thisBal)
			{
				tbList = highLightGroup;
				balloonHighlight = null;
			}else
			{
				tbList = findMyMates(thisBal);
			}

			for (int i = 0; i < tbList.Count; i ++)
			{
				( tbList[i] as balloon ).stopAnim();
			}
		}
	}
	
	/// <summary>
	/// Groups of fewer than 2 never count. The hit test treats each balloon's x and y as its centre
	/// and accepts points within half a cell of it.
	/// </summary>
	public bool mouseOverHighLighted()
	{
		if (highLightGroup.Count < 2)
		{
			return false;
		}
 
		float thisX = board.mouseX;
		float thisY = board.mouseY;
		
		for (int i = 0; i < highLightGroup.Count; i ++)
		{
			balloon tempHBal = (highLightGroup[i] as balloon);
			float bLeft = tempHBal.x - (balloonWidth / 2);
			float bRight = tempHBal.x + (balloonWidth / 2);
			float bUp = tempHBal.y - (balloonWidth / 2);
			float bDown = tempHBal.y + (balloonHeight / 2);
			if (thisX > bLeft && thisX < bRight && thisY > bUp && thisY < bDown)
			{
				return true;
			}
		}
		 
		return false;
		 
	}
	
	/// <summary>
	/// Replaces the highlight only in "pick", when the mouse is not held and thisBal is a different
	/// balloon. A single balloon is stored without animation, and mouseOverHighLighted refuses it.
	/// </summary>
	private void highLightBalloon(balloon thisBal)
	{
		mouseOverBal = thisBal;
		if (gamePhase == "pick" && !mouseHold && balloonHighlight != thisBal)
		{
			for (int i = 0; i < highLightGroup.Count; i ++)
			{
				balloon cBalloon = highLightGroup[i] as balloon;
				cBalloon.stopAnim();
			}
 
			balloonHighlight = thisBal;
			ArrayList bList = findMyMates(thisBal);
			if (bList.Count > 1)
			{
				for (int i = 0; i < bList.Count; i ++)
				{
					(bList[i] as balloon).runAnim();
				}

			}
			
			highLightGroup = bList;
		}

	}

	//-----------------------------------------------
	//	group finding code, to determine what balloons
	//	to highlight
	//-----------------------------------------------
	private ArrayList findMyMates(balloon balloonClip)
	{
		ArrayList toBeTested = new ArrayList();
		toBeTested.Add(balloonClip);
		ArrayList checkedList = new ArrayList();
		ArrayList returnList = new ArrayList();
		returnList.Add(balloonClip);
		int targetColour = balloonClip.myColour;
		while (toBeTested.Count != 0)
		{
			var cBal = toBeTested[0] as balloon;
			cBal.haveChecked = true;
			checkedList.Add(cBal);

			var fetchList = getNeighbours(cBal);
			for (int i = 0; i < fetchList.Count; i ++)
			{
				var getBal = fetchList[i] as balloon;
				if (getBal.myColour == targetColour && !getBal.haveChecked)
				{
					toBeTested.Add( getBal );
					returnList.Add( getBal );
				}
			}
			
			toBeTested.RemoveAt(0);
		}
		
		for (int i = 0; i < checkedList.Count; i ++)
		{
			var getBal = checkedList[i] as balloon;
			getBal.haveChecked = false;
		}

		return returnList;

	}

	/// <summary>
	/// Looks up the cells above, below, left and right; the as cast drops any result that is not a
	/// balloon.
	/// </summary>
	private ArrayList getNeighbours(balloon myBalloon)
	{
		var retlist = new ArrayList();
		
		var cBal = boardOnStage[myBalloon.myRow - 1, myBalloon.myCol, typeof(balloon)] as balloon;
		if (cBal != null)
		{
			retlist.Add(cBal);
		}

		var dBal = boardOnStage[myBalloon.myRow + 1, myBalloon.myCol, typeof(balloon)] as balloon;
		if (dBal != null)
		{
			retlist.Add(dBal);
		}

		var eBal = boardOnStage[myBalloon.myRow, myBalloon.myCol - 1, typeof(balloon)] as balloon;
		if (eBal != null)
		{
			retlist.Add(eBal);
		}

		var fBal = boardOnStage[myBalloon.myRow, myBalloon.myCol + 1, typeof(balloon)] as balloon;
		if (fBal != null)
		{
			retlist.Add(fBal);
		}
		
		return retlist;
	}

	/// <summary>
	/// Orders the group by y, smallest first, with a repeated minimum search, skipping duplicates,
	/// and empties ctpArray as it goes. runCascade takes entries from the end, so the balloon with
	/// the largest y pops first.
	/// </summary>
	private void cascadePop(ArrayList ctpArray, bool levend = false)
	{
		cascadeArray = new ArrayList();
		while (ctpArray.Count > 0)
		{
			var lowBal = 9999.0f;
			var lowBalRef = 0; 
			for (int j = 0; j < ctpArray.Count; j ++)
			{
				balloon hb = ctpArray[j] as balloon;
				if (hb.y < lowBal)
				{ 
					lowBal = hb.y;
					lowBalRef = j;
				}
			}

			var doPush = false;
			for (int i = 0; i < cascadeArray.Count; i ++)
			{
				if (((balloon)cascadeArray[i] == (balloon)ctpArray[lowBalRef]))
				{
					doPush = true;
				}
			}
			
			if (!doPush)
			{
				cascadeArray.Add(ctpArray[lowBalRef]);
			}

			ctpArray.RemoveAt(lowBalRef);
		}

		// Groups of more than 8 show the super-pop bubble, except when the board is being emptied.
		if (cascadeArray.Count > 8 && !levend)
		{
			showBubble("superpop", 0); 
			Sound.PlaySound(GameConfig.SpopClip);
			deductStress(cascadeArray.Count * 3);
		}

		// Pops per tick grow with group size: 4 balloons give 1, 12 give 3, 20 give 5 and 40 give
		// 10.
		if (cascadeArray.Count < 5)
		{
			cascadenum = 1;
		}else
		if (cascadeArray.Count < 10)
		{
			cascadenum = 2;
		}else
		if (cascadeArray.Count < 15)
		{
			cascadenum = 3;
		}else
		if (cascadeArray.Count < 25)
		{
			cascadenum = 5;
		}else
		if (cascadeArray.Count < 35)
		{
			cascadenum = 6;
		}else
		{
			cascadenum = 10;		
		}

		var inter = cascadeArray.Count * 5 - 5;
		if (inter > 35)
		{
			inter = 35; 
		}
		deductStress(inter);
		cascadetimer = 0;
		soundcount = 1;
		gamePhase = "cascade";
		// flagLevEnd tells runCascade to finish the level instead of returning to "pick" when the
		// queue is empty.
		if (!levend)
		{
			flagLevEnd = false;
		}else
		{
			flagLevEnd = true;
		}
	} 

	private void deductStress(int sAmount)
	{
		flagMeter = true;
	}

	/// <summary>
	/// While balloons remain queued, it pops cascadenum of them whenever the timer drops below 0.
	/// With cascadegap = 1 the countdown goes 1, 0, -1, so pops happen every other frame, and the
	/// first pop happens at once because the timer starts at 0.
	/// </summary>
	private void runCascade()
	{ 
		if (cascadeArray.Count > 0)
		{
			cascadetimer--;
			if (cascadetimer < 0)
			{
				for (int i = 0; i < cascadenum; i ++)
				{
					if (cascadeArray.Count - 1 >= 0)
					{ 
			 			var cRef = cascadeArray[cascadeArray.Count - 1] as balloon;
						cascadeArray.RemoveAt(cascadeArray.Count - 1);
						var doPop = new ArrayList();
						doPop.Add(cRef);
						popBalloons(doPop);
						cascadetimer = cascadegap;
						soundcount++;
					}
				}
				// The sound id rises with each pop and is capped, so cascade sounds run from 2 up
				// to at most 11.
				if (soundcount > 10)
				{
					soundcount = 10;
				}

				Sound.PlaySound(soundcount + 1);
			}
		}else
		if (flagLevEnd)
		{
			if (afterpBoard == "restart")
			{
				gamePhase = "upsell";
				restartlev = true;
			}else if (afterpBoard == "quit")
			{
				gamePhase = "upsell";
				displayStart();
			}else
			{
				curtainsForYou(); 
				gamePhase = "interim";
			}
		}else
		{
			// Back to play: sortGrid settles the grid, flags start the drop animation and the move
			// check, and the highlight under the last pressed balloon is rebuilt for the new
			// layout.
			gamePhase = "pick"; 
			sortGrid();
			flagDrop = true;
			flagCheck = true;
			stopHighlight (mouseOverBal);
			highLightBalloon (mouseOverBal);
		} 
	}

	/// <summary>
	/// For each live column it removes gap cells by moving every tile below a gap up one row and
	/// tagging the moved balloons. It then renumbers rows, queues tagged balloons for dropColumns,
	/// fills vacated cells with zero markers and releases prizes on empty cells. Columns whose top
	/// cell is zero are removed last.
	/// </summary>
	private void sortGrid()
	{
		for (int i = 0; i < dynamicWidth; i ++)
		{
			var killCol = true;
			var j = 0;
			while (killCol)
			{
				killCol = false;
				j = 0;
				for (j = 0; j < boardHeight + 1; j ++)
				{
					var cTile = boardOnStage[j, i, null];
					if(killCol)
					{
						boardOnStage[j - 1, i, null] = cTile;
						if(cTile is balloon)
						{
							( cTile as balloon ).tagMe = true;
						}
					}
					
					// Only the first gap in a pass starts a shift; the while loop repeats the pass
					// until no gap remains.
					if (cTile is gap && killCol == false)
					{
						killCol = true;
						var pullup = true;
						
						//是否移动
						for (int k = 1; boardOnStage[j + k, i, null] != null; k ++)
						{
							if (! (boardOnStage[j + k, i, null] is gap))
							{
								pullup = false;
							}
						}
						
						// When every cell below the gap is also a gap, they all become zero at
						// once instead of being shifted one by one.
						if (pullup)
						{
							for (int k = 0; k < boardHeight; k ++)
							{
								if (boardOnStage[k, i, null] is gap )
								{
									boardOnStage[k, i, null] = new zero();
								}
							}
						}
					}
				}
			}
		   
			j = 0; 
			
			object thisTile = null; 

			for (j = 0; j < boardHeight; j ++)
			{
				thisTile = boardOnStage[j, i, null];
				if (thisTile is balloon)
				{
					(thisTile as balloon).myRow = j;
					if ((thisTile as balloon).tagMe)
					{ 
						(thisTile as balloon).tagMe = false;
						dropBalloons.Add(thisTile);
					}
				}
				
				// A cell equal to the one above is the copy left by a shift. Zero also spreads
				// down from any zero cell, so a column whose top cell is zero ends up all zero.
				if (thisTile == boardOnStage[j - 1, i, null] || boardOnStage[j - 1, i, null] is zero || boardOnStage[j, i, null] is gap || boardOnStage[j, i, null] == null)
				{
					boardOnStage[j, i, null] = new zero();
				}
				
				if (boardOnStage[j, i, null] is zero || boardOnStage[j, i, null] is gap)
				{
					releasePrize(j, i); 
				}
			}
		}
		
		// The loop bound is dynamicWidth, which compressBoard shrinks; the index steps back so the
		// columns that slid into place are checked again.
		for (int i = 0; i < dynamicWidth; i ++)
		{
			if (boardOnStage[0, i, null] != null && boardOnStage[0, i, null] is zero)
			{
				compressBoard(i);
				i -= 2;
			}
		}
}

	/// <summary>
	/// Removes column targCol from every row of both grids, renumbers the remaining balloons, and
	/// starts the slide. Each removal adds margin to boostX: after two removals column 0 targets x
	/// = 4.
	/// </summary>
	private void compressBoard(int targCol)
	{
		for (int i = 0; i < boardHeight + 1; i ++)
		{
			if (i < boardOnStage.Count)
			{
				boardOnStage[i].RemoveAt(targCol); 
				prizeOnStage[i].RemoveAt(targCol);
			}
		}

		for (int i = 0; i < boardHeight; i ++)
		{
			for (int j = 0; j < dynamicWidth; j ++)
			{
				var cBal = boardOnStage[i, j, typeof(balloon)] as balloon;
				if (cBal != null)
				{
					cBal.myRow = i;
					cBal.myCol = j;
				}
			}
		}

		boostX = boostX + margin;
		dynamicWidth --;
		flagMove = true;
	}

	/// <summary>
	/// Sends the prize in an emptied cell to a random free ground slot, where a slot is free if it
	/// is null or holds a prize whose myPrize is -1. It clears the grid cell so the prize is
	/// released once, and checks whether every slot is now filled.
	/// </summary>
	private void releasePrize(int pRow, int pCol)
	{
		prize myPrize = prizeOnStage[pRow, pCol, null] as prize;
		if ( myPrize != null)
		{
			Sound.PlaySound(GameConfig.FishDropClip);
			var slotList = new ArrayList();
			for (int p=0; p<prizesOnBottom.Count; p++)
			{
				if (prizesOnBottom[p] == null)
				{
					slotList.Add(p);
				}else
				{
					prize checkPrize = prizesOnBottom[p] as prize;
					if (checkPrize != null && checkPrize.myPrize == -1 )
					{
						slotList.Add(p);
					}
				}
			}

			int slotChoice = (int)slotList[UnityEngine.Random.Range(0, slotList.Count)];
			prizesOnBottom[slotChoice] = myPrize;
			// With boardMiddleX = 264 and boardWidth / 2 = 5 in integer division, offsetPX = 264 -
			// (47*5 + 5) = 24.
			float offsetPX = boardMiddleX - (((prizeBotDis) * (boardWidth/2)) + 5);
			var extraBit = 0;
			// Slots above 5 get extra spacing: slot 7 gives extraBit 3 and targX = 24 + 7*47 + 3 -
			// 24 = 332.
			if (slotChoice > 5)
			{
				extraBit = slotChoice - 4;
			}

			float targX = offsetPX + (slotChoice * prizeBotDis) + extraBit - 24;
			float tGapX = targX - myPrize.x;
			float tGapY = groundy - myPrize.y;
			// xmov and ymov are a prizeSpeed-long step toward the target; the 0.8-second tween
			// does the visible move.
			float angleA = Mathf.Atan2(tGapY, tGapX); 
			myPrize.xmov = prizeSpeed * Mathf.Cos(angleA);
			myPrize.ymov = prizeSpeed * Mathf.Sin(angleA);
			myPrize.xTarg = targX;
			myPrize.yTarg = groundy;
			myPrize.myPrize = UnityEngine.Random.Range(0, numPrizePics) + 1;
			
			// fire a tween for the object
			Hashtable paraHash = new Hashtable();
			paraHash.Add("x", targX);
			paraHash.Add("y", groundy);
			paraHash.Add("time", 0.8f);
			
			uTween.MoveTo (myPrize, paraHash); 

			prizeOnStage[pRow, pCol, null] = null;

			if (checkWin())
			{
				Sound.PlaySound(GameConfig.CompletedClip);
				showBubble("complete");
			}

			deductStress(10);
		}
	}
	
	/// <summary>
	/// True only when no ground slot is null; an empty slot list also counts as a win.
	/// </summary>
	private bool checkWin()
	{
		for (int i = 0; i < prizesOnBottom.Count; i ++)
		{
			if (prizesOnBottom[i] == null)
			{
				return false;
			}
		}

        return true;
	}

	//---------------------------------------------
	//	end of level timings
	//---------------------------------------------
	private void curtainsForYou()
	{
		displaystattimer = 0;
		displayStats();
	}
 
	private void displayStats()
	{
		setFishRam();
		levelon ++;
		buildLevel(levelon);
	}

	//---------------------------------------------
	// balloon Pop
	//---------------------------------------------
	private void popBalloons(ArrayList bToPop)
	{
		for (int i = 0; i < bToPop.Count; i ++)
		{ 
			tempScore = tempScore + 2;

			balloon cBalloon = bToPop[i] as balloon;
			if ( cBalloon != null)
			{
				//star
				spawnStar( cBalloon.x, cBalloon.y );
				spawnStar( cBalloon.x, cBalloon.y );
				
				// mark the array as empty
				boardOnStage[cBalloon.myRow, cBalloon.myCol, null] = new gap();
						
				if (!isOverBool)
				{
					// show + score
					popScore(cBalloon.x,cBalloon.y,tempScore);
					// change score
					score += tempScore;
				}
				// destroy mc
				cBalloon.Dispose();
				
			}
			
		}
	}

	//---------------------------------------------
	//	GameOver test
	//---------------------------------------------
	private void checkGameOver()
	{
		//if there are no moves remaining
		if (!checkMoves())
		{
			if(checkWin())
			{
				var remain = bOnBoard();
				if (remain < 1)
				{
					Sound.PlaySound(GameConfig.LevelClear);
					showPerfectWin();
					balloonsremain = remain;
					flagPCascade = true;
				}else
				{
					showLevelComplete();
					Sound.PlaySound(GameConfig.LevelClear);
				}
		
			}else
			{
				isOverBool = true;
				showGameOver();
				Sound.PlaySound(GameConfig.GameOverClip);
			}
		}
		flagCheck = false;
	}
	
	private int bOnBoard()
	{
		int balloonCount = 0;
		for (int i = 0; i < boardOnStage.Count; i ++)
		{
			for (int j = 0; j < boardOnStage[i].Count; j ++)
			{
				var cTile = boardOnStage[i, j, null];
				if (cTile is balloon)
				{
					balloonCount++;
				}
			}
		}
		
		return balloonCount;
	}

	/// <summary>
	/// Checks only cells whose row plus column is even, which is enough because every pair of
	/// orthogonal neighbours contains exactly one such cell. It returns true at the first neighbour
	/// of the same colour.
	/// </summary>
	private bool checkMoves()
	{
	  
		for (int i = 0; i < boardHeight; i ++)
		{
			var offRow = 0;
			
			if (i % 2 == 0)
			{
				offRow = 0;
			}else
			{
				offRow = 1;
			}
		   
			for (int j = offRow; j < dynamicWidth; j += 2)
			{
				balloon theBal = boardOnStage[i, j, typeof(balloon)] as balloon;
				if (theBal != null)
				{
					var mInt = theBal.myColour;
					var bList = getNeighbours(theBal);
					
					for (int k = 0; k < bList.Count; k ++)
					{
						balloon cBal = bList[k] as balloon;
						if (cBal.myColour == mInt)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

  	//---------------------------------------------
	//	regular cascade code
	//---------------------------------------------
	private void dropColumns()
	{
		for (int i = 0; i < dropBalloons.Count; i ++)
		{
			balloon cBalloon = dropBalloons[i] as balloon;
			if (cBalloon == null)
			{
				dropBalloons.RemoveAt(i);
				continue;
			}
			 
			float targetH = cBalloon.myRow * (balloonHeight + margin); 
			float gapY = cBalloon.y - targetH;
			 
			float speedNow = gapY / compSpeed;
			if (speedNow < 0.5)
			{
				speedNow = 0.5f;
			}
			 
			cBalloon.y = cBalloon.y - (speedNow);

			if (cBalloon.y - 1 < targetH)
			{
				cBalloon.y = targetH;
				dropBalloons.RemoveAt(i);
			}
		}

		if (dropBalloons.Count < 1)
		{
			flagDrop = false;
		}
	}

	/// <summary>
	/// Slides each column toward i * 48 + boostX. Only the top balloon is eased, and every cell
	/// below, prizes included, copies its x. A column whose top cell is not a balloon is not moved.
	/// </summary>
	private void moveColumns()
	{
		var doCheck = true;
		for (int i = 0; i < dynamicWidth; i ++)
		{ 
			balloon myTop = boardOnStage[0, i, typeof(balloon)] as balloon;
			var targetX = i * (balloonWidth + margin) + boostX;

			if (myTop != null && myTop.x != targetX)
			{
				var gapX = targetX - myTop.x;
				var cSpeed = gapX / compSpeed;
				if (cSpeed < 0)
				{
					cSpeed -= 0.5f;
				}else
				{
					cSpeed += 0.5f;
				}
 
				myTop.x += cSpeed;

				// A piece within 0.5 of its target snaps to it; any column still outside that
				// range keeps flagMove set for the next frame.
				if (myTop.x < targetX + 0.5 && myTop.x > targetX - 0.5)
				{
					myTop.x = targetX;
				}else
				{
					doCheck = false;
				}

				var thisX = myTop.x;
				for (int j = 0; j < boardHeight; j ++)
				{  
					if (j > 0)
					{
						balloon newBal = boardOnStage[j, i, typeof(balloon)] as balloon;
						if (newBal != null)
						{
							newBal.x = thisX;
						}
					}

					if ((prizeOnStage[j, i, null] != null))
					{
						(prizeOnStage[j, i, null] as prize).x = thisX;
					}
				}
			}
		}

		if (doCheck)
		{
			flagMove = false;
		}
	}
	
	//---------------------------------------
	// prize
	//---------------------------------------
	private void cascadePrizes()
	{
		pOffTimer ++;
		if (pOffTimer > pOffbetween)
		{
			var pDone = false;
			for (int i = 0; i < prizesOnBottom.Count; i ++)
			{
				if (pDone == false && prizesOnBottom[i] != null)
				{
					prizeOff(i);
					pDone = true;
				}
			}

			if (pDone == false)
			{
				flagPCascade = false;
			}
			pOffTimer = 0;
		}
	}

	/// <summary>
	/// Turns a ground prize into a particle that starts moving straight up at 5 pixels per frame.
	/// </summary>
	private void prizeOff(int parRef)
	{
		prize offPrize = prizesOnBottom[parRef] as prize;
		offPrize.xmov = 0;
		offPrize.ymov = -5;
		offPrize.rot = 0.0f;
		offPrize.amPart = true;
		particlesOnStage.Add(offPrize);
		prizesOnBottom.RemoveAt(parRef);
	}

	/// <summary>
	/// Stars gain 0.25 downward speed per frame and lose 0.1 horizontal speed per frame. A star
	/// starting at xmov 3 is removed after about 30 frames, when its speed drops below 0.
	/// </summary>
	private void moveParticles()
	{
		for (int i = 0; i < particlesOnStage.Count; i ++)
		{
			if (particlesOnStage[i] is prize)
			{
				(particlesOnStage[i] as prize).x += ( ( particlesOnStage[i] as prize).xmov * ( particlesOnStage[i] as prize).myDir ); 
				( particlesOnStage[i] as prize).y += ( particlesOnStage[i] as prize).ymov;

				( particlesOnStage[i] as prize).ymov = ( particlesOnStage[i] as prize).ymov + 0.5f;
				// Fish fly up at -5 and fall with gravity of 0.5 per frame, and are destroyed
				// below y 800.
				if (( particlesOnStage[i] as prize).y > 800)
				{ 
					(  particlesOnStage[i] as prize).Dispose();
					particlesOnStage.RemoveAt(i);
				}
			}else
			if (particlesOnStage[i] is star)
			{
				(particlesOnStage[i] as star).x += ( ( particlesOnStage[i] as star).xmov * ( particlesOnStage[i] as star).myDir ); 
				( particlesOnStage[i] as star).y += ( particlesOnStage[i] as star).ymov;

				( particlesOnStage[i] as star).ymov = ( particlesOnStage[i] as star).ymov + 0.25f;
				( particlesOnStage[i] as star).xmov = ( particlesOnStage[i] as star).xmov - 0.1f;
				if (( particlesOnStage[i] as star).xmov < 0)
				{  
					(  particlesOnStage[i] as star).Dispose();
					particlesOnStage.RemoveAt(i);
				}
			}
		}
		
		//if there are no particles left after a restart request
		//run the game again from the first level
		if( particlesOnStage.Count < 1 && restartlev == true )
		{
			// Restart after the board was emptied: it rebuilds level 1 with score and pause state
			// reset and clears the request so this runs once.
			levelon = 1;
			score = 0; 
			gamePause = false;
			isOverBool = false; 
			buildLevel( levelon ); 
			restartlev = false;
		}
	}
	 
	/// <summary>
	/// Stars start at the popped balloon with horizontal speed 3 or 4, vertical speed -2 to -5 and
	/// rotation 5 to 14, and go left or right at random.
	/// </summary>
	private void spawnStar( float sx , float sy)
	{
		star newStar = UnityEngine.Object.Instantiate( star_link );
		starHoot.addChild(newStar, true);
		newStar.x = sx;
		newStar.y = sy;
		newStar.xmov = UnityEngine.Random.Range(0, 2) + 3;
		newStar.ymov = (UnityEngine.Random.Range(0, 4) + 2) * -1;
		newStar.rot = UnityEngine.Random.Range(0, 10) + 5;
		
		newStar.init();

		if (UnityEngine.Random.Range(0, 2) == 1)
		{
			newStar.myDir = 1;
		}else
		{
			newStar.myDir = -1;
		}

		particlesOnStage.Add(newStar); 
	}
	
	//---------------------------------------
	// Score
	//---------------------------------------
	private void popScore(float xx,float yy,int tmpscore)
	{
		PopScoreStyle tempPopScore = UnityEngine.Object.Instantiate( PopScoreStyle_link );
		addChild( tempPopScore , true );
		tempPopScore.x = xx + board.x;
		tempPopScore.y = yy + board.y - 20;
		tempPopScore.init(tmpscore, 0, 0);
	}
  
  
	//---------------------------------------
	// 
	// UI
	// 
	//---------------------------------------
	private void showPerfectWin()
	{
		SmallTip smallTip=UnityEngine.Object.Instantiate( SmallTip_link );
		addChild( smallTip , false );
		smallTip.init(0);
		
		//添加事件通知open 关闭Window
		smallTip.addEventListener( SmallTip.CLOSE_SMALLTIP, new DataEventHandlerFunction( closePerfecthandle ) );
		
		smallTip.ShowSmallTip();
	} 
	
	/// <summary>
	/// Starts 25 timers whose delays, 0.2 s times the post-decremented count, run 4.8, 4.6 ... 0.0
	/// s. Each fires popBonus once, and _bonusCount tracks how many are still pending.
	/// </summary>
	public void closePerfecthandle( Welrotec.Core.Events.Event e )
	{
		EventData eventData = e.data as EventData;
     	SmallTip smallTip = eventData.data as SmallTip;
		
		smallTip.Dispose();
		
		print ("closePerfecthandle");
		int timerCount = 25;
		_bonusCount = timerCount;
		while (timerCount -- > 0)
		{
			Welrotec.Core.Utils.Timer newTimer = stage.GetObject().gameObject.AddComponent<Welrotec.Core.Utils.Timer>();
			addChild(newTimer, true);
			Hashtable paraHashTable = new Hashtable();
			Hashtable timerParaHashTable = new Hashtable();
			timerParaHashTable.Add("timer", newTimer);
			paraHashTable.Add("completePara", timerParaHashTable);
			newTimer.init(Welrotec.Core.Utils.Timer.TYPE_REPEAT, 0.2f * timerCount , 1, paraHashTable);
			newTimer.addEventListener(TimerEvent.TIMER_COMPLETE, new DataEventHandlerFunction(popBonus));

			newTimer.start(0);
		}
	}

	/// <summary>
	/// Disposes the fired timer and adds 6 to 11 points with a tip at a random spot, x 50..429 and
	/// y 400..659. The last pending bonus moves on to the next level.
	/// </summary>
	public void popBonus(Welrotec.Core.Events.Event e)
	{
		TimerEvent timerEvent = e.data as TimerEvent;
		Hashtable timePara = timerEvent.TimePara;
		Welrotec.Core.Utils.Timer objectTimer = timePara["timer"] as Welrotec.Core.Utils.Timer;
		objectTimer.Dispose();
		objectTimer = null;
		
		Sound.PlaySound(GameConfig.GoldClip);
		int getscore = 6 + UnityEngine.Random.Range(0, 6);
		score += getscore;
		float tmpx = 50 + UnityEngine.Random.Range(0 , 380);
		float tmpy = 400 + UnityEngine.Random.Range(0 ,260);
		showNumTip(getscore, tmpx, tmpy );
	 
		_bonusCount --; 
		if(_bonusCount <= 0 )
		{
			curtainsForYou();
		}
	}
 	
	/// <summary>
	/// show num tip
	/// </summary>
	private void showNumTip( int num , float xx , float yy )
	{
		mcTip Tip = UnityEngine.Object.Instantiate(mcTip_link);
		addChild(Tip, true);
		Tip.init();
		Tip.setData(num, xx, yy);
	}
 
    /// <summary>
    /// show Level complete
    /// </summary> 
    private void showLevelComplete()
    {
		// save
		GameData.getInstance ().saveHighSore( GameData.getInstance().scoreMode_Index, score , true );
		 
		PausedBtn.alpha = 0.6f;
		PausedBtn.mouseEnabled = false;
		
		LevelUp_Object=UnityEngine.Object.Instantiate( LevelUp_link );
		addChild( LevelUp_Object , false );
		LevelUp_Object.init( level ); 
    }
	
    /// <summary>
    /// Close button handle
    /// </summary>
    public void CloseLevelUphandle(string Type)
    {
        if (LevelUp_Object != null)
        {
            LevelUp_Object.Dispose();
            LevelUp_Object = null;
        }

        if (Type.Equals("next"))
        {
			//next level
            curtainsForYou();
        }
        else
        {
			stage.BackToPage( GameConfig.MENU_INDEX );
        }
    }
    
	/// <summary>
    /// show game over
    /// </summary> 
    private void showGameOver()
    {
		// save highscore 
		GameData.getInstance ().saveHighSore( GameData.getInstance().scoreMode_Index, score , true );
		PausedBtn.alpha = 0.6f;
		PausedBtn.mouseEnabled = false;
		
		GameOver_Object=UnityEngine.Object.Instantiate( GameOver_link );
		addChild( GameOver_Object , false );
		GameOver_Object.init( level ); 
    }
	 
	
    /// <summary>
    /// Close button handle
    /// </summary>
    public void CloseGameOverhandle(string Type)
    {
        if (GameOver_Object != null)
        {
            GameOver_Object.Dispose();
            GameOver_Object = null;
        }

        if (Type.Equals("again"))
        {
            popBoard("restart"); 
        }
        else
        {
			stage.BackToPage( GameConfig.MENU_INDEX );
        }
    }
	
	/// <summary>
	/// Queues every balloon on the board for an end-of-level cascade, disposing any prize under a
	/// balloon, and launches the ground prizes. With "restart", runCascade then sets restartlev and
	/// moveParticles rebuilds level 1 once all particles are gone.
	/// </summary>
	private void popBoard(string afteraction)
	{
		afterpBoard = afteraction;
		bbBalloons = new ArrayList();

		for (var i=0; i < boardOnStage.Count; i ++)
		{
			for (var j=0; j < boardOnStage[i].Count; j ++)
			{
				balloon cBalloon = boardOnStage[i, j, typeof(balloon)] as balloon;
				if (cBalloon != null)
				{
					bbBalloons.Add(cBalloon);
					
					// also remove the associated prize if there is one
					prize cPrize = prizeOnStage[i, j, typeof(prize)] as prize;
					if (cPrize != null)
					{
						//clear the prize
						cPrize.Dispose();
					}
				}
			}
		}
				
		balloonsremain = bbBalloons.Count;
		cascadePop(bbBalloons, true);
		flagPCascade = true;
	}
	
	/// <summary>
	/// Removes event listeners and replaces every board and particle collection with an empty one.
	/// </summary>
	public void Clear()
	{
		clearEvents();

		boardOnStage = new Welrotec.Core.Utils.Array(0, 0, null);
		prizeOnStage = new Welrotec.Core.Utils.Array(0, 0, null);
		prizesFalling = new ArrayList();
		prizesOnBottom = new ArrayList();
		cascadeArray = new ArrayList();
		highLightGroup = new ArrayList() ;
		dropBalloons = new ArrayList();
		particlesOnStage = new ArrayList();		
	}
	
	public void Dispose() 
	{
		Clear();
		base.Dispose();
		UnityEngine.Object.Destroy( gameObject );
	}
	
	/// <summary>
	/// Runs Dispose only when the page was destroyed without it; Dispose itself destroys the game
	/// object, and the deleted check keeps the work from running twice.
	/// </summary>
	private void OnDestroy()
	{
		if( deleted == false )
		{
			Dispose();
		}
	}
} 
