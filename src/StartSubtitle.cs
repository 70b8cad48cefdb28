/*
 * Plays a trigger-started conversation whose lines are typed out one letter at a time, then runs
 * the current level's follow-up actions once the conversation ends. Start caches the subtitle
 * Text, the GameManager and ManageScene components, and the line array that Sub picks for the
 * active scene's build index. When the player enters the trigger, OnTriggerEnter turns subtitles
 * on, sets the speakers' animators and calls Play. Play shows line startSubtitle, advances the
 * index, and runs the end branch once the index passes endSubtitle. The public level event methods
 * set a new startSubtitle/endSubtitle range, often swap or re-animate the two speakers, and either
 * re-enable the trigger collider or call Play directly to start another segment.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Invector.CharacterController;

public class StartSubtitle : MonoBehaviour {


	/// <summary>
	/// Index into subtitlesOfCurrentLevel of the next line Play will show; Play increments it after
	/// each line, so it moves up through the inclusive range ending at endSubtitle.
	/// </summary>
	[SerializeField]
	public int startSubtitle;
	[SerializeField]
	public int endSubtitle;

	/** The subtitles for current level. */
	[SerializeField]
	public string[] subtitlesOfCurrentLevel;

	/** The first person in the conversation. */
	public GameObject Person_1;
    /// <summary>
    /// Hidden in Start and at the top of every Play call, and shown by TypeText only after the
    /// whole line is typed.
    /// </summary>
    public GameObject PlayButton;
	/** The second person in the conversation. */
    public GameObject Person_2;
	
	/** The m s. */
	private ManageScene MS;
	/** The text comp. */
	private Text textComp;

	/** The Current level. */
	private int CurrentLevel;
	/// <summary>
	/// Seconds between characters; a 40-character line at 0.2 takes 8 seconds to appear.
	/// </summary>
	public float letterPause = 0.2f;

	/** The message. */
	private string message;

	/** The Run function one time. */
	private bool RunFunctionOneTime = false;

	/// <summary>
	/// Optional; on a player trigger it is moved to y = -1.31 and its MapMarker is enabled.
	/// </summary>
	public GameObject PositioningEndCollider;

	/** The Level active. */
	public GameObject LevelActive;

	/** The Activate another for level4. */
	public GameObject ActivateAnotherForLevel4;

	/// <summary>
	/// Made active by AfterPickUpVase_Level4.
	/// </summary>
	public GameObject Sword;

	/// <summary>
	/// Cached in Start and used by Play's end branches; other methods look GameManager up again by
	/// name.
	/// </summary>
	private GameManager GM;

	/// <summary>
	/// Made active by AfterKillEnemy_Level5.
	/// </summary>
	public GameObject Blade;
	/// <summary>
	/// Made active at the end of a segment only when LastLevelEnd is set.
	/// </summary>
	public GameObject PlayerAssassin;
	/// <summary>
	/// Set only by AfterKillEnemy_Level8; it makes Play finish with the ending state instead of
	/// turning subtitles off.
	/// </summary>
	private bool LastLevelEnd;
	/// <summary>
	/// Set by AfterPickUpVase_Level3 and PickUpSword_Level4; when true, Play's finish also shows
	/// the exit point.
	/// </summary>
	private bool LastSub = false;

	/// <summary>
	/// State for TalkingPerson, which toggles it between 0 and 2.
	/// </summary>
	private int returnPerson;

	/**
     * Start this instance.
     */
	void Start()
	{
		// GameObject.Find returns null when no active object has this name, and GetComponent on
		// null then throws, so the scene must contain an active "SubtitleText".
		textComp = GameObject.Find ("SubtitleText").GetComponent<Text> ();

        // Stays hidden until the first line has been typed out.
        PlayButton.SetActive(false);

        // GM and MS are both components on the same object named "GameManager".
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		// Attach ManageScene component.
		MS = GameObject.Find ("GameManager").GetComponent<ManageScene> ();

		// Getting current level numnber.
		CurrentLevel = SceneManager.GetActiveScene ().buildIndex;

		// Set level constructer
		subtitlesOfCurrentLevel = Sub (CurrentLevel);
	}

	/*
	 * Subtitle Animation
	 */
	/**
	 * Types the text.
	 *
	 * @return the ienumerator
	 */
	IEnumerator TypeText() {
		
		// Play clears the text before starting this coroutine, so the characters build the line
		// from empty, one every letterPause seconds.
		foreach (char letter in message.ToCharArray()) {
			textComp.text += letter;
			yield return new WaitForSeconds (letterPause);
		}

        // Appears only after the last character, so the next line can't be requested while this
        // one is still typing.
        PlayButton.SetActive(true);
    }
	
	/**
	 * Looks the person.
	 *
	 * @return the ienumerator
	 */
	IEnumerator LookPerson() {

		// Both speakers turn toward each other at once and again after 0.8 seconds, so a turn made
		// by either during that gap is overridden once.
		Person_1.transform.LookAt (Person_2.transform);
		Person_2.transform.LookAt (Person_1.transform);
		
		yield return new WaitForSeconds(.8f);

		Person_1.transform.LookAt (Person_2.transform);
		Person_2.transform.LookAt (Person_1.transform);
	}
	
	//------------------------------------Constructers------------------------------------//
	/**
	 * Subs the specified level.
	 *
	 * @param Level the level
	 * @return the string[]
	 */
	string[] Sub(int Level) {

		//Level 1
		if(Level == 1){
			// Sub picks the array by build index; any index without a case below, such as 6 or 9,
			// falls through to the eight placeholder lines. Level 1 has 13 lines, indices 0–12.
			return new string[] 
			{
				"Commissioner: You are late!",
				"Alan: Man i am here on my vacations, why did you ask me to come here?",
				"Commissioner: Did you bring your equipments? ",
				"Alan: Yes its in the bagpack but why do you need it?",
				"Commissioner: There has been some Mafia activities in the city so i had to call you to take care of some problems that can hurt the people!",
				"Alan: And What is that?? ",
				"Commissioner: The Mafia lord is getting stronger in the city in drugs, Extortion and kidnapping",
				"Commissioner: According to my sources They are about to hide some drugs somewhere over here and i want you to take care of it.",
				"Commissioner: One of their men will be coming here to check the safe area to hide those drugs.  ",
				"Commissioner: I want you to take care of him when he arrives.",
				"Alan: Alright, when is he coming?",
				"Commissioner: Any time now! Be Ready",
				"Commissioner: I am attaching a transmitor in your car so that you'll be able to get new targets!"
			};
		}

		//Level 2
		if(Level == 2){
			// Six lines, indices 0–5, which matches Play's level 2 check of endSubtitle >= 5.
			return new string[] 
			{
				"Diego: Is this Antonio?",
				"Antonio: That depends who is asking.",
				"Diego: I am Diego, Mario's Friend. He asked me to meet you for some pending work.",
				"Antonio: Well, I dont have any urgent pending work right now but i do have to collect some stuff that my boys have left in the city.",
				"Diego: Yeah i can do that!",
				"Antonio: Fine. You can take my car, It is parked on the other side of the road. Meet me when you are done!"
			};
		}
		
		//Level 3
		if(Level == 3){
			// Six lines, indices 0–5, matching the level 3 end check.
			return new string[] 
			{
				"Antonio: I need some favour from you Diego.",
				"Diego: Sure, Whats that?  ",
				"Antonio: Reach the downtown construction site. I have a problem to settle",
				"Antonio: I'll meet you at the site. Take my car to the location as well, you'll need it",
				"Diego: But whats the work?",
				"Antonio: Be there and you'll get it."
			};
		}
		
		//Level 4
		if(Level == 4){
			// Six lines, indices 0–5, matching the level 4 end check.
			return new string[] 
			{
				"Diego: Alright so what is the matter Antonio. Why so rush?",
				"Antonio: The packages you supplied yesterday was some payments from my overseas clients",
				"Antonio: One of the my construction workers have seen you collect those packages and i want him dead.",
				"Diego: What? but why?",
				"Antonio: Its all about need to know basis. I dont want anyone to know about about those packages even if it is my own worker",
				"Antonio: He is in the street beside the building. Take him out but dont get detected!. Once you do that meet me at the candyShop"
			};
		}
		
		//Level 5
		if(Level == 5){
			// Nine lines, indices 0–8.
			return new string[] 
			{
				"Diego: What is happening over here?. First you made me kill one of your workers no one saw and now police was here to take me!",
				"Antonio: Police was here for me, not you.",
				"Antonio: The packages you delivered was some processed money from my overseas clients.",
				"Diego: Drug money. Smuggled money?",
				"Antonio: Whatever you name it kid! the construction worker you killed was waiting for the police as he already game them the information about the packages.",
				"Diego: I didn't come in this city to be a murderer.",
				"Antonio: you thought Mario would send you to a candyShop worker so that you could earn some money by selling candies??",
				"Antionio: HAHAHA!! it doesn't work this way in this city kid. The only way is to escape the city. ",
				"Antonio: Meet me outside the town, Take this gun. It will give you some extra protection."
			};
		}
		
        
		// Five lines, indices 0–4, matching Play's level 8 check of endSubtitle >= 4.
		if(Level == 8){
			return new string[] 
			{
				"Commissioner: The city is safe for now fo a while. but the threat has not been eliminated yet.",
				"Alan: The Mafia Lord still roams around over here. I should take him out as well",
				"Commissioner: No hurry for now. he will have a bullet in his head as well but not now.",
				"Commissioner: Let us do some investigation on the bodies and arrested criminals from the spots",
				"Commissioner: I'll call you again soon when i get some information about some more threats!"
			};
		}

	// Six lines, indices 0–5, matching the level 10 check of endSubtitle >= 5.
	if(Level == 10){
			return new string[] 
			{
				"Alan: You must be the informer from the desguise told by the commissioner.",
				"Informer: The only thing that matters is the information not me.",
				"Informer: The Mayor is currently living in his own house with his family for the vacations and there will be an attack on his home soon.",
				"Informer: The terrorist will try to blow up his entire house to kill him with his family. Lookout for any suspicious car or person coming towards his house!",
				"Informer: Once you identity him, just take him out or he'll blow the house!",
				"Alan: Alright."
			};
		}
		
		// Five lines, indices 0–4, matching the level 12 check.
		if(Level == 12){
			return new string[] 
			{
				"Alan: Who is the target now?",
				"Informer: The Mafia Lord is sending his bomber to blow up the main Pharmacy in the downtown so that people will not be able to get any medication.",
				"Informer: Look any suspicious activity near the pharmacy. ",
				"Informer: Once you identity him, just take him out or he'll destroy the pharmacy!",
				"Alan: Alright."
			};
		}
		
		// Five lines, indices 0–4, matching the level 15 check.
		if(Level == 15){
			return new string[] 
			{
				"Commissioner: Good work on eliminating the threat. before we get the drug lord we have to deal with his guys!",
				"Alan: The Mafia Lord still roams around over here. He'll be looking for some partners.",
				"Commissioner: There are alot of people who works for him. he is never alone!",
				"Commissioner: We'll have a bullet in his head too.",
				"Commissioner: You can get back to your vacations till then!"
			};
		}
		
		// Five lines, indices 0–4, matching the level 17 check.
		if(Level == 17){
			return new string[] 
			{
				"Informer: A mafia leader is about to meet the agent of the drug lord!",
				"Informer: He'll be wearing a black hat with a long jacket.",
				"Informer: Once you recognize him, Take him out!. ",
				"Informer: Get to the position, he'll be here anytime now!",
				"Alan: Alright."
			};
		}

		// Five lines, indices 0–4, matching the level 20 check.
		if(Level == 20){
			return new string[] 
			{
				"Commissioner: As for now, You have eliminated almost all the targets thanks to the mayor,!",
				"Commissioner: But the threat isn't over yet. The Mafia Lord will be active again with his full potential.",
				"Commissioner: You can Enjoy Your vacations. as soon we get any updates on the Mafia Lord, We'll call you!. ",
				"Alan: Why Shouldn't i just take him out?",
				"Commissioner: We dont want just the mafia lord to be dead, all his companions needs to go to hell too."
			};
		}

		// Fallback for every unlisted build index; eight placeholder lines, indices 0–7.
		return new string[] 
		{
			"Subtitle 1",
			"Subtitle 2",
			"Subtitle 3",
			"Subtitle 4",
			"Subtitle 5",
			"Subtitle 6",
			"Subtitle 7",
			"Subtitle 8"
		};
	}

	/**
	 * Afters the pick up vase_ level3.
	 *
	 * @param SubStart the sub start
	 * @param SubEnd the sub end
	 */
	public void AfterPickUpVase_Level3(int SubStart, int SubEnd){
		
		// Sets up the next segment without playing it; the re-enabled trigger collider starts it
		// when the player enters again.
		startSubtitle = SubStart;
		endSubtitle = SubEnd;
		
		// Change PersonTalk.
		GameObject temp = Person_1;
		// Swaps the two speaker references, so the later animator and camera-facing code works
		// with the pair in the other order.
		Person_1 = Person_2;
		Person_2 = temp;
		
		if(!Person_2.CompareTag("Enemy") && !Person_2.CompareTag("Player")){
			
			// The net result is Start true and End false for a speaker that is neither enemy nor
			// player; only tagged characters skip the Animator lookup.
			Person_2.GetComponent<Animator>().SetBool("Start", false);
			Person_2.GetComponent<Animator>().SetBool("End", false);
			Person_2.GetComponent<Animator>().SetBool("Start", true);
			
			// The component's bool conversion makes a missing MapMarker skip the enable instead of
			// throwing.
			if(Person_2.GetComponent<MapMarker>()){
				Person_2.GetComponent<MapMarker>().enabled = true;
			}
		}

		// Makes Play show the exit point once this segment finishes.
		LastSub = true;
		
		// Same reset for the other speaker; after it, the trigger collider is re-enabled so the
		// player can start the new range.
		if(!Person_1.CompareTag("Enemy") && !Person_1.CompareTag("Player")){
			
			Person_1.GetComponent<Animator>().SetBool("Start", false);
			Person_1.GetComponent<Animator>().SetBool("End", false);
			Person_1.GetComponent<Animator>().SetBool("Start", true);
			
			if(Person_1.GetComponent<MapMarker>()){
				Person_1.GetComponent<MapMarker>().enabled = true;
			}
		}
		
		//#Instruction
		GameObject.Find("GameManager").GetComponent<GameManager>().Instruction_2("Go and meet Master Yoshito.");
		
		//Enable Collider;
		GetComponent<BoxCollider>().enabled = true;
	}
	

	/**
	 * Collides the with master sword_ level4.
	 */
	public void CollideWithMasterSword_Level4(){
		
		// Undoes the Sword pose set by AfterPickUpVase_Level4 by clearing Sword and setting Awake
		// on non-player, non-enemy speakers.
		if(!Person_2.CompareTag("Enemy") && !Person_2.CompareTag("Player")){
			
			Person_2.GetComponent<Animator>().SetBool("Sword", false);
			Person_2.GetComponent<Animator>().SetBool("Awake", true);
		}
		
		if(!Person_1.CompareTag("Enemy") && !Person_1.CompareTag("Player")){
			
			Person_1.GetComponent<Animator>().SetBool("Sword", false);
			Person_1.GetComponent<Animator>().SetBool("Awake", true);
		}
		
	}


	/**
	 * Afters the pick up vase_ level4.
	 *
	 * @param SubStart the sub start
	 * @param SubEnd the sub end
	 */
	public void AfterPickUpVase_Level4(int SubStart, int SubEnd){
		
		// Follows the same path as AfterPickUpVase_Level3, but sets the Sword bool instead of
		// Start, leaves LastSub alone, and activates the Sword object.
		startSubtitle = SubStart;
		endSubtitle = SubEnd;
		
		// Change PersonTalk.
		GameObject temp = Person_1;
		Person_1 = Person_2;
		Person_2 = temp;
		
		if(!Person_2.CompareTag("Enemy") && !Person_2.CompareTag("Player")){
			
			Person_2.GetComponent<Animator>().SetBool("Start", false);
			Person_2.GetComponent<Animator>().SetBool("End", false);
			// Sword is set after Start and End are cleared, so the animator is left with only
			// Sword among these three true.
			Person_2.GetComponent<Animator>().SetBool("Sword", true);
			
			if(Person_2.GetComponent<MapMarker>()){
				Person_2.GetComponent<MapMarker>().enabled = true;
			}
		}
		
		if(!Person_1.CompareTag("Enemy") && !Person_1.CompareTag("Player")){
			
			Person_1.GetComponent<Animator>().SetBool("Start", false);
			Person_1.GetComponent<Animator>().SetBool("End", false);
			Person_1.GetComponent<Animator>().SetBool("Sword", true);
			
			if(Person_1.GetComponent<MapMarker>()){
				Person_1.GetComponent<MapMarker>().enabled = true;
			}
		}
		
		//-------------------------------------------------------------------------//
		//Enable Collider;
		GetComponent<BoxCollider>().enabled = true;

		//#Instruction
		Sword.SetActive(true);

		// The instruction text is sent after the collider and Sword are enabled.
		GameObject.Find("GameManager").GetComponent<GameManager>().Instruction_2("Go and meet Master Yoshito.");
	}


	/**
	 * Picks up sword_ level4.
	 *
	 * @param SubStart the sub start
	 * @param SubEnd the sub end
	 */
	public void PickUpSword_Level4(int SubStart, int SubEnd){
		
		// RunFunctionOneTime is shared with PickUpBlade_Level5, so once either method runs, both
		// are blocked for this component. Unlike the event methods, this one keeps the current
		// speaker order and starts playback immediately.
		if(!RunFunctionOneTime){
			
			// Play's finish for this segment will also show the exit point.
			LastSub = true;
			
			startSubtitle = SubStart;
			endSubtitle = SubEnd;
			
			//-------------------------------------------------------------------------//
			//Releasing animations for person
			
			if(!Person_2.CompareTag("Enemy") && !Person_2.CompareTag("Player")){
				
				Person_2.GetComponent<Animator>().SetBool("Start", false);
				Person_2.GetComponent<Animator>().SetBool("End", false);
				Person_2.GetComponent<Animator>().SetBool("Start", true);
			}
			
			if(!Person_1.CompareTag("Enemy") && !Person_1.CompareTag("Player")){
				
				Person_1.GetComponent<Animator>().SetBool("Start", false);
				Person_1.GetComponent<Animator>().SetBool("End", false);
				Person_1.GetComponent<Animator>().SetBool("Start", true);
			}
			
			//-------------------------------------------------------------------------//
			//Reseting subtitle
			
			MS.SubtitleOn ();
			
			//-------------------------------------------------------------------------//
			//Make sure it wont call again
			Play();
			
			// Set after Play, so the guard only blocks later calls, not this one.
			RunFunctionOneTime = true;
		}
	}
	
	/**
	 * Afters the kill enemy_ level5.
	 *
	 * @param SubStart the sub start
	 * @param SubEnd the sub end
	 */
	public void AfterKillEnemy_Level5 (int SubStart, int SubEnd){
		
		// Same swap-and-mark pattern as the vase methods, with the Blade bool and object; no
		// instruction text is sent.
		startSubtitle = SubStart;
		endSubtitle = SubEnd;
		
		// Change PersonTalk.
		GameObject temp = Person_1;
		Person_1 = Person_2;
		Person_2 = temp;
		
		if(!Person_2.CompareTag("Enemy") && !Person_2.CompareTag("Player")){
			
			Person_2.GetComponent<Animator>().SetBool("Start", false);
			Person_2.GetComponent<Animator>().SetBool("End", false);
			Person_2.GetComponent<Animator>().SetBool("Blade", true);
			
			if(Person_2.GetComponent<MapMarker>()){
				Person_2.GetComponent<MapMarker>().enabled = true;
			}
		}
		
		if(!Person_1.CompareTag("Enemy") && !Person_1.CompareTag("Player")){
			
			Person_1.GetComponent<Animator>().SetBool("Start", false);
			Person_1.GetComponent<Animator>().SetBool("End", false);
			Person_1.GetComponent<Animator>().SetBool("Blade", true);
			
			if(Person_1.GetComponent<MapMarker>()){
				Person_1.GetComponent<MapMarker>().enabled = true;
			}
		}
		
		//-------------------------------------------------------------------------//
		//Enable Collider;
		GetComponent<BoxCollider>().enabled = true;

		//#Instruction
		Blade.SetActive(true);
	}
	

	/**
	 * Picks up blade_ level5.
	 *
	 * @param SubStart the sub start
	 * @param SubEnd the sub end
	 */
	public void PickUpBlade_Level5 (int SubStart, int SubEnd){
		
		// Shares the one-time guard with PickUpSword_Level4. Unlike the other methods, it turns
		// the speakers' MapMarkers off.
		if(!RunFunctionOneTime){
			
			startSubtitle = SubStart;
			endSubtitle = SubEnd;
			
			//-------------------------------------------------------------------------//
			//Releasing animations for person
			
			if(!Person_2.CompareTag("Enemy") && !Person_2.CompareTag("Player")){
				
				Person_2.GetComponent<Animator>().SetBool("Start", false);
				Person_2.GetComponent<Animator>().SetBool("End", false);
				Person_2.GetComponent<Animator>().SetBool("Start", true);

				if(Person_2.GetComponent<MapMarker>()){
					Person_2.GetComponent<MapMarker>().enabled = false;
				}
			}
			
			if(!Person_1.CompareTag("Enemy") && !Person_1.CompareTag("Player")){
				
				Person_1.GetComponent<Animator>().SetBool("Start", false);
				Person_1.GetComponent<Animator>().SetBool("End", false);
				Person_1.GetComponent<Animator>().SetBool("Start", true);
				
				if(Person_1.GetComponent<MapMarker>()){
					Person_1.GetComponent<MapMarker>().enabled = false;
				}
			}
			
			//-------------------------------------------------------------------------//
			//Reseting subtitle
			
			MS.SubtitleOn ();

			//-------------------------------------------------------------------------//
			//Activating Another Collider to Change the waitingEnemies state
			ActivateAnotherForLevel4.SetActive(true);

			//-------------------------------------------------------------------------//
			//Make sure it wont call again
			Play();
			
			// Blocks any further PickUpBlade_Level5 or PickUpSword_Level4 call on this component.
			RunFunctionOneTime = true;
		}
	}


	/**
	 * Collides the with master blade_ level5.
	 */
	public void CollideWithMasterBlade_Level5(){
		
		// Undoes the Blade pose by clearing Blade and setting Awake on non-player, non-enemy
		// speakers.
		if(!Person_2.CompareTag("Enemy") && !Person_2.CompareTag("Player")){
			
			Person_2.GetComponent<Animator>().SetBool("Blade", false);
			Person_2.GetComponent<Animator>().SetBool("Awake", true);
		}
		
		if(!Person_1.CompareTag("Enemy") && !Person_1.CompareTag("Player")){
			
			Person_1.GetComponent<Animator>().SetBool("Blade", false);
			Person_1.GetComponent<Animator>().SetBool("Awake", true);
		}
		
	}

	/**
	 * Afters the kill enemy_ level8.
	 *
	 * @param SubStart the sub start
	 * @param SubEnd the sub end
	 */
	public void AfterKillEnemy_Level8 (int SubStart, int SubEnd){
		
		// Change PersonTalk.
		GameObject temp = Person_1;
		// Swaps the speakers but leaves their animators unchanged; only MapMarkers and the trigger
		// collider are switched on.
		Person_1 = Person_2;
		Person_2 = temp;
		
		startSubtitle = SubStart;
		endSubtitle = SubEnd;
		
		// Makes the end of this segment take the ending path in Play instead of turning subtitles
		// off.
		LastLevelEnd = true;
		
		if(!Person_2.CompareTag("Enemy") && !Person_2.CompareTag("Player")){
			
			if(Person_2.GetComponent<MapMarker>()){
				Person_2.GetComponent<MapMarker>().enabled = true;
			}
		}
		
		if(!Person_1.CompareTag("Enemy") && !Person_1.CompareTag("Player")){
			
			if(Person_1.GetComponent<MapMarker>()){
				Person_1.GetComponent<MapMarker>().enabled = true;
			}
		}
		
		//-------------------------------------------------------------------------//
		//Enable Collider;
		GetComponent<BoxCollider>().enabled = true;
	}
	

	/*
	 * Collider
	 */

	/**
	 * Raises the trigger enter event.
	 *
	 * @param C the C
	 */
	void OnTriggerEnter(Collider C){
		
		// Only the object tagged Player starts the conversation; other colliders entering the
		// trigger are ignored.
		if(C.gameObject.CompareTag("Player")){
			
			// Hide Capsule.
			GetComponentInChildren<MeshRenderer> ().enabled = false;
			
			// Turn on Subtitle.
			MS.SubtitleOn();
			
			/* Control animation */
			if(!Person_2.CompareTag("Enemy") && !Person_2.CompareTag("Player")){
				// Only speakers that are neither enemy nor player get the Start bool, because
				// those are the ones whose Animator is driven here.
				Person_2.GetComponent<Animator> ().SetBool ("Start", true);
			}
			
			if(!Person_1.CompareTag("Enemy") && !Person_1.CompareTag("Player")){
				Person_1.GetComponent<Animator> ().SetBool ("Start", true);
			}
			
			//-------------------------------------------------------------------------//
			//Reseting subtitle
			Play();
			
			//-------------------------------------------------------------------------//
			//Making it Okay for Next Level
			GetComponent<BoxCollider>().enabled = false;
			
			//-------------------------------------------------------------------------//
			//Changing the Level4 Exit Point
			if(PositioningEndCollider){
				// Keeps x and z, replacing only the height; the object must also carry a MapMarker
				// or the next line throws.
				PositioningEndCollider.transform.position = new Vector3(PositioningEndCollider.transform.position.x, -1.31f, PositioningEndCollider.transform.position.z);
				PositioningEndCollider.GetComponent<MapMarker>().enabled = true;
			}
			
			//-------------------------------------------------------------------------//
			//Activating Last Object to make it initial for this Level
			if(LevelActive){
				// Optional object switched on when the conversation starts.
				LevelActive.SetActive(true);
			}
			
		}//Just Player terminator
	}
	
	//------------------------------------------------------------------------------------------------//
	/**
	 * Plays this instance.
	 */
	public void Play(){
		
		// Hidden on every call; TypeText shows it again when the new line is fully typed.
		PlayButton.SetActive (false);
		
		if(startSubtitle <= endSubtitle){
			
			textComp.text = string.Empty;
			// An index outside the array makes this line throw before any typing starts.
			message = subtitlesOfCurrentLevel [startSubtitle];
			// Typing and the facing coroutine run in parallel on this component.
			StartCoroutine(TypeText ());
			StartCoroutine(LookPerson ());
			
			// Advancing after starting the coroutines means the next call shows the following
			// line.
			startSubtitle++;
		}else{
			
			//Instruction Level1 after play button.
			if ((CurrentLevel == 1) && (endSubtitle >= 12)) {
				
				// SetActive(false) stops this object's coroutines, but the rest of this call still
				// runs, including the text reset and the finish checks below.
				GM.Instruction_2 ("Mission Complete!!");
				MS.gameWin ();
					
				gameObject.SetActive (false);
			}

			// Checks use >=, so any segment on this level ending at index 5 or later matches.
			if ((CurrentLevel == 2) && (endSubtitle >= 5)) {
				
				Debug.Log("Got in final subtitle!");

				GM.Instruction_2 ("Get inside Antonio's car!!");
				MS.ShowPickUps(true);
				gameObject.SetActive (false);
			}
			
			if ((CurrentLevel == 3) && (endSubtitle >= 5)) {

				Debug.Log("Got in final subtitle!");

				GM.Instruction_2 ("Deliver Antonios Car to the Marked Location!!");

				gameObject.SetActive (false);
				// The exit point is shown after this object is deactivated; both happen in this
				// same call.
				MS.ShowExitPoint(true);
			}
			
			if ((CurrentLevel == 4) && (endSubtitle >= 5)) {

				Debug.Log("Got in final subtitle!");

				GM.Instruction_2 ("Takeout the construction worker in the Back Alley!!");
				// Enemies are released only after the level 4 conversation has been read.
				MS.ReleaseEnemies(true);
				gameObject.SetActive (false);
			}
			
			if ((CurrentLevel == 5) && (endSubtitle >= 5)) {

				Debug.Log("Got in final subtitle!");

				// With endSubtitle 11 or 12, this >= 5 check also matches, so those segments
				// deactivate the object and call gameWin before the instruction checks below run.
				gameObject.SetActive (false);
				MS.gameWin ();
			}
			
			// Runs only when endSubtitle is exactly 11; the next check is for exactly 12.
			if ((CurrentLevel == 5) && (endSubtitle == 11)) {
				GM.Instruction_2 ("Take Shuriken from Master Ryu!");
			}

			if ((CurrentLevel == 5) && (endSubtitle == 12)) {
				GM.Instruction_2 ("Go and kill rebellion ninja with Shuriken");
			}

		// Unlike levels 10, 12, 17 and 20, this branch leaves the object active.
		if ((CurrentLevel == 8) && (endSubtitle >= 4)) {
			
			GM.Instruction_2 ("Mission completed!");
			MS.gameWin ();
		}
		// Winning at level 10 also deactivates this object.
		if ((CurrentLevel == 10) && (endSubtitle >= 5)) {
			
			GM.Instruction_2 ("Mission Complete!!");
			MS.gameWin ();
			gameObject.SetActive (false);
		}
		
		
		// Winning at level 12 also deactivates this object.
		if ((CurrentLevel == 12) && (endSubtitle >= 4)) {
			GM.Instruction_2 ("Mission Complete!!");
			MS.gameWin ();
			
			gameObject.SetActive (false);
		}
		
		
		// Like level 8, this branch calls gameWin without deactivating the object.
		if ((CurrentLevel == 15) &&(endSubtitle >= 4)) {
			
			GM.Instruction_2 ("Mission completed!");
			MS.gameWin ();
		}
		
		// Level 17 deactivates the object after gameWin.
		if ((CurrentLevel == 17) && (endSubtitle >= 4)) {
			
			GM.Instruction_2 ("Objective Complete!!");
			MS.gameWin ();
			gameObject.SetActive (false);
		}
		
		// Level 20 follows the same sequence as level 17.
		if ((CurrentLevel == 20) && (endSubtitle >= 4)) {
			GM.Instruction_2 ("Objective Complete!!");
			MS.gameWin ();
			gameObject.SetActive (false);
		}

		
		
			// Reset.
			textComp.text = string.Empty;
			
			// Mission Done.
			if (LastSub) {
				// Runs after the level branches whenever LastSub was set by a level 3 or level 4
				// event.
				MS.ShowExitPoint(true);
			}
			
			if(LastLevelEnd){

				// Set Health of the player character
				if(Person_1.CompareTag("Player")){
					// Whichever speaker carries the Player tag has its controller health set to 1.
					Person_1.GetComponent<vThirdPersonController>().currentHealth = 1f;
				}
				
				if(Person_2.CompareTag("Player")){
					Person_2.GetComponent<vThirdPersonController>().currentHealth = 1f;
				}
				
				// Reappear Player V2.
				PlayerAssassin.SetActive(true);
				
				// The flag on the GameManager is set before subtitles are turned back on for the
				// ending screen.
				GameObject.Find("GameManager").GetComponent<GameManager>().Level8IsEnded = true;

				// Light back it up for the end of game.
				MS.SubtitleOn();
				
				// Unactive BackgroundImage.
				MS.SubtitleScreen.transform.FindChild("BG").GetComponent<Image>().enabled = false;
				
			}else{

				// Turn off Subtitle.
				MS.SubtitleOff();
			}
		}
	}
	
	/// <summary>
	/// Alternates between the speakers on successive calls, starting with Person_1 because
	/// returnPerson begins at 0.
	/// </summary>
	GameObject TalkingPerson(){
		if(returnPerson == 0){
			returnPerson = 2;
			return Person_1;
		}else{
			returnPerson = 0;
			return Person_2;
		}
	}
}
