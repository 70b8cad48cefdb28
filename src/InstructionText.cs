/*
 * Types out a level's briefing one character at a time on a UI Text, then reveals a sibling "Play"
 * object. Start picks the string array for the active scene's build index and types its first
 * entry; each later re-enable of the object types the next entry until the array runs out. Both
 * paths share the same steps: put the entry into the Text, copy it into message, blank the Text,
 * hide Play and start TypeText. TypeText appends a letter, plays the sound and waits letterPause
 * seconds per character, then shows Play again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InstructionText : MonoBehaviour {

	public AudioSource typeSound;
	/// <summary>
	/// Seconds between characters; a 40-character line at the default 0.2 takes about 8 seconds
	/// before Play appears.
	/// </summary>
	public float letterPause = 0.2f;
	/// <summary>
	/// Full text of the entry being typed; the Text component is emptied and then rebuilt character
	/// by character from this.
	/// </summary>
	private string message;
	private Text textComp;
	private int currentInstruction;
	public string[] currentLevelInstructions;
	/// <summary>
	/// Set once Start has run, so the OnEnable that Unity calls before Start on first activation
	/// does nothing, and only later re-enables advance.
	/// </summary>
	private bool StartCalled;
	private GameObject InstructionPlayButton;

	void OnEnable()
	{
		// Advances only while a further entry exists: with two entries, index 0 moves to 1 on the
		// first re-enable, and on the next re-enable 1 < 1 fails, so the previous text stays as it
		// is.
		if (StartCalled && currentInstruction < currentLevelTotalInstruction() - 1) 
		{
			currentInstruction ++;
			gameObject.GetComponent<Text>().text = currentLevelInstructions [currentInstruction];

			typeSound = GetComponent<AudioSource> ();
			textComp = GetComponent<Text> ();
			message = textComp.text;
			textComp.text = string.Empty;
			// Hidden while typing; TypeText shows it again once the last character is in.
			InstructionPlayButton.SetActive (false);
			StartCoroutine (TypeText ());
			StartCalled = true;
		}
	}

	void Start () 
	{
		// Play is looked up by name among the parent's direct children, so the briefing Text and
		// the button must be siblings.
		InstructionPlayButton = transform.parent.FindChild ("Play").gameObject;
		InstructionPlayButton.SetActive (false);
		currentLevelInstructions = Instruction (SceneManager.GetActiveScene().buildIndex);
		currentInstruction = 0;
		gameObject.GetComponent<Text>().text = currentLevelInstructions [currentInstruction];

		typeSound = GetComponent<AudioSource> ();
		textComp = GetComponent<Text> ();
		message = textComp.text;
		textComp.text = string.Empty;
		StartCoroutine (TypeText ());
		StartCalled = true;

	}

	public int currentLevelTotalInstruction()
	{
		// Reloads the array for the current scene before counting, so the count always reflects
		// the active level's entries.
		currentLevelInstructions = Instruction (SceneManager.GetActiveScene ().buildIndex);
		return currentLevelInstructions.Length;
	}

	IEnumerator TypeText()
	{


		// Each character costs one sound play and one letterPause wait; Play is shown only after
		// the loop finishes, so deactivating the object part-way stops the coroutine and leaves
		// Play hidden.
		foreach (char letter in message.ToCharArray ()) {
			textComp.text += letter;
			typeSound.Play ();
			yield return new WaitForSeconds (letterPause);

		}

		InstructionPlayButton.SetActive (true);
	}

	/// <summary>
	/// Maps a build index to its briefing lines; indices 1 to 20 each have their own array, and
	/// every other index, including 0, gets a single fallback line. Levels 11 and the fallback have
	/// one entry, so OnEnable never advances there.
	/// </summary>
	string[] Instruction(int Level)
	{
		if (Level == 1) 
		{
			return new string[]{
				"Just Got a call from Commissioner for some classisified sniping work ",
				"He is waiting outside the city area near the farms.",
			};
		}
		else if (Level == 2) 
		{
			return new string[]{
				"The thug works for the mafia lord and is supplying some drugs in the city. he is coming to check the farm to some space, Take him out.",
				"He is inside a truck. Wait for the truck to stop before you shoot him!",
			};
		}
		else if (Level == 3) 
		{
			return new string[]{
				"Next target is Mario Gonzalves, He is an Agent for the Mafia lord and is about to attend a meeting at his appartment",
				"Reach the sniping position before the meeting starts!",
			};
		}
		else if (Level == 4) 
		{
			return new string[]{
				"Meeting is about to start as the Agent is waiting for the boss to arive.",
				" He can be seen from a window around somewhere. Find him and Kill him.",
			};
		}
		else if (Level == 5) 
		{
			return new string[]{
				"After Mario's death, The drug lord is losing his control over the city.",
				"He is sending his right hand man for some negotiation with the local thugs. Reach his destination before he gets there",
			};
		}
		else if (Level == 6) 
		{
			return new string[]{
				"The Guy That the Drug lord has sent is driving a red car with stripes on it.",
				" Kill him before he reaches the destination",
			};
		}
		else if (Level == 7) 
		{
			return new string[]{
				"The Local Thug doesn't know that his meeting partner has already gone to hell,!",
				"he is coming for the meeting, Kill him before he gets away!",
			};
		}
		else if (Level == 8) 
		{
			return new string[]{
				"The commissioner wants to meet you outside the city.",
				"Meet him at the marked location",
			};
		}
		else if (Level == 9) 
		{
			return new string[]{
				"As you dont have any targets for now so get back to home to take some rest",
				"Get back to your car parked on the roadside.",
			};
		}
		else if (Level == 10) 
		{
			return new string[]{
				"Commissioner called and informed about a possible attack on the mayor",
				"Reach the Location and ask the informant about the detail",
			};
		}
		else if (Level == 11) 
		{
			return new string[]{
				"The terrorist is about to blow the mayors house, He is wearing a black bomb jacket. he is coming from the left side, Take him out.",
			};
		}
		else if (Level == 12) 
		{
			return new string[]{
				"The agent has some information about a next attack",
				"Get to the location to get the details!",
			};
		}
		else if (Level == 13) 
		{
			return new string[]{
				"The terrorist is about to blow up the Pharmacy to create unstability in the city. ",
				"Reach the sniping location!",
			};
		}
		else if (Level == 14) 
		{
			return new string[]{
				"The terrorist is coming in a van. ",
				" Find out any suspicious guy walking or running toward the Pharmacy!",
			};
		}
		
		else if (Level == 15) 
		{
			return new string[]{
				"Commissioner has some information about the Drug lord. ",
				"Location has been marked on the map, Get to his location.!",
			};
		}
		else if (Level == 16) 
		{
			return new string[]{
				"The Drug Lord will be making a move anytime soon. ",
				"Get back to the house and wait for the informer for more updates!",
			};
		}
		else if (Level == 17) 
		{
			return new string[]{
				"Informer has some news on the drug lord. ",
				"He is waiting in the downtown street!! ",
			};
		}
		else if (Level == 18) 
		{
			return new string[]{
				"The Target is waiting on a bench. ",
				"Take him out before the agent arrive so that we can arrest the agent as well!",
			};
		}
		
		else if (Level == 19) 
		{
			return new string[]{
				"The Guy who was about to meet the leader is about to come. ",
				"Hold your position to give him a bullet!",
			};
		}
		
		else if (Level == 20) 
		{
			return new string[]{
				"The Commissioner have some reports about the Drug dealers. Meet him outside the city.  ",
				"Location has benen marked on the map!",
			};
		}
		else 
		{
			return new string[]{
				"No more Levels are available",
			};
		}

	}
}
