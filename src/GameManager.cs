/*
 * Tracks level progress keyed on the active scene's build index. Enemy kills and collected items
 * decide when ManageScene declares a win or shows the exit. Player death, and detection on some
 * levels, end the game. Instructions appear on a panel after a one-second delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections;

public class GameManager : MonoBehaviour {

	public int enemyDie;
	public int level;
	ManageScene LevelManager;
	public bool Level8IsEnded;
	GameObject MasterCollider;
	GameObject TempleOutGate;
	public GameObject Sword;
	public GameObject Blade;
	public Text InstructionText;
	GameObject Gte;

	public int ItemsCollected;
	GameObject CollectedItem;

	public void EnemyDie()
	{
		enemyDie++;
		// Levels 2, 4, 6, 7, 11, 14, 18 and 19 are won by the first kill; other levels only count
		// kills.
		if (level == 2 && enemyDie >= 1) 
		{
			LevelManager.gameWin ();
		}
		if (level == 4 && enemyDie >= 1) 
		{
			LevelManager.gameWin ();
		}
		if (level == 6 && enemyDie >= 1) 
		{
			LevelManager.gameWin ();
		}
		if (level == 7 && enemyDie >= 1) 
		{
			LevelManager.gameWin ();
		}
		if (level == 11 && enemyDie >= 1) 
		{
			LevelManager.gameWin ();
		}
		if (level == 14 && enemyDie >= 1) 
		{
			LevelManager.gameWin ();
		}
		if (level == 18 && enemyDie >= 1) 
		{
			LevelManager.gameWin ();
		}
		if (level == 19 && enemyDie >= 1) 
		{
			LevelManager.gameWin ();
		}
	}
	public void PlayerDie()
	{
		LevelManager.gameOver();
	}

	public void Instruction_2(string instruction)
	{
		StartCoroutine (Instruction2_Play(instruction));
	}

	IEnumerator Instruction2_Play(string instruction)
	{
		yield return new WaitForSeconds(1);
		// The panel Image is hidden in Start and enabled only here, one second after the request.
		InstructionText.transform.parent.GetComponent<Image> ().enabled = true; 
		InstructionText.text = instruction;
		 
	}

	public void DetectedByEnemy()
	{
		// Alarm music plays on every level, but only levels 1 and 4 end the game.
		gameObject.GetComponent<AudioManager>().AlarmMusic();
		if (level == 1) {
			LevelManager.gameOver ();
		}
		if (level == 4) {
			LevelManager.gameOver ();
		}
	}
	public void PickUpSwordByPlayer()
	{

	}
	public void PickUpVase()
	{

	}
	void Start () 
	{
		level = SceneManager.GetActiveScene().buildIndex;
		// EnemyDie, PlayerDie, CollectItem and DetectedByEnemy rely on LevelManager, which is set
		// here.
		LevelManager = GameObject.Find ("GameManager").GetComponent<ManageScene> ();
		MasterCollider = GameObject.Find ("SubCOllider (1)");
		InstructionText = GameObject.Find ("Instruction").transform.FindChild ("Text").GetComponent<Text> ();
		InstructionText.text = string.Empty; 
		InstructionText.transform.parent.GetComponent<Image> ().enabled = false; 
	}

	public void CollideWithMasterSword_Level4(Transform T)
	{
	}
	public void CollideWithMasterBlade_Level5(Transform T)
	{
	}

	public void GateCollider(bool CollideWithSword)
	{
	}
	public void SetCollectableItem(GameObject C)
	{
		CollectedItem = C;
	}
	/// <summary>
	/// SetCollectableItem must be called first. Destroy takes effect after the frame, so the tag is
	/// still readable below for the PlayerPrefs count kept per tag.
	/// </summary>
	public void CollectItem()
	{
		Destroy (CollectedItem);
		ItemsCollected++;
		PlayerPrefs.SetInt(CollectedItem.tag, PlayerPrefs.GetInt(CollectedItem.tag) + 1);
		Debug.Log (CollectedItem.tag + " Collected" + PlayerPrefs.GetInt(CollectedItem.tag));
		// Level 2 shows the exit at 3 items and level 7 at 6.
		if ((level == 2) && ItemsCollected >= 3)
		{
			LevelManager.ShowExitPoint (true);
		}
		if ((level == 7) && ItemsCollected >= 6)
		{
			LevelManager.ShowExitPoint (true);
		}
	}
}
