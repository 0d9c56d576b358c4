/*
 * Holds the score and state of one run. StartGame stops the ball's idle animation and hands it to
 * physics with a first jump. BallCollision calls AddScore and GameOver. The difficulty saved by
 * GameMode selects hard mode and the high score key. GameOver compares the score with the stored
 * record, shows the game over canvas and schedules an ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour 
{
	public Text scoreText;
	public Text highScoreText;
	public Text scoreTextGameOver;
	public GameObject newRecordText;
	public GameObject gameOverCanvas;
	public ColorChange colorChange;
	public ObstacleSpawn obstacleSpawn;
	public BallMovement ballMovement;
	public GameObject tapToStartImage;
	
	private int score;
	private bool gameOver;
	private string playerPrefsHighScore;
	public bool hardMode;

	void Awake()
	{
		// Done in Awake, because every Awake runs before any Start, so hardMode is set before
		// ObstacleSpawn.Start reads it.
		SetGameDifficultyAndPlayerPrefs();
	}

	void Start () 
	{
		score = 0;
		scoreText.text = score.ToString();
	}
	
	public void StartGame()
	{
		tapToStartImage.SetActive(false);
		ballMovement.gameObject.GetComponent<Animator>().enabled = false;
		ballMovement.SetupBallGravityAndJump();
		ballMovement.enabled = true;
	}
	
	public void AddScore(int scoreValue)
	{
		score += scoreValue;
		scoreText.text = "" + score;
		// At every tenth point (10, 20, 30, and so on), a colour change starts on the wall
		// material shared by all spawned obstacles.
		if(score % 10 == 0)
		{
			colorChange.StartCoroutine("ChangeObstaclesColor",obstacleSpawn.GetCloneWallMaterial());
		}
	}
	
	public void GameOver()
	{
		// This guard makes the record check and the ad scheduling run once per run.
		if(!gameOver)
		{
			gameOver = true;
			SaveLoadHighScore();
			gameOverCanvas.SetActive(true);
			// After half a second, ShowChartboostAds shows an interstitial about half the time,
			// because Random.Range(0,10) gives 0 to 9 and only 0 to 4 pass.
			Invoke("ShowChartboostAds", 0.5f);
		}
	}

	private void SetGameDifficultyAndPlayerPrefs()
	{
		if(PlayerPrefs.GetInt("Difficulty",0) == 1)
		{
			hardMode = true;
			playerPrefsHighScore = "highscorehard";
		}
		else
		{
			playerPrefsHighScore = "highscoreeasy";
		}
	}

	private void SaveLoadHighScore()
	{
		// The key chosen in Awake keeps separate records for easy and hard mode.
		int highScore = PlayerPrefs.GetInt(playerPrefsHighScore, 0);
		if(score > highScore)
		{
			highScore = score;
			PlayerPrefs.SetInt(playerPrefsHighScore, highScore);
			newRecordText.SetActive(true);
		}
		highScoreText.text = highScore.ToString();
		scoreTextGameOver.text = score.ToString();
	}
	
	void ShowChartboostAds()
	{
		if(Random.Range(0,10) < 5)
		{
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.GameOver);
		}
	}
}
