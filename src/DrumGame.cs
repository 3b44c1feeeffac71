/*
 * Runs a four-drum call-and-response game: the AI plays a growing random sequence with yellow
 * highlights and the player repeats it, getting green or red feedback. Update acts as the state
 * machine, driven by the flags start, aiDrumHit and playersTurn, which aiTurn, the drumSeq and
 * waitForAI coroutines and the input handling set in turn. Each round appends one move to
 * ai_moves, and a wrong hit replays the same sequence. When turn reaches turnsToWin, Update shows
 * a rating and the final score, unlocks an adinkra once and opens the Win Panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrumGame : MonoBehaviour
{
    /// <summary>
    /// Each drum object is expected to carry an AudioSource, which is played on every hit.
    /// </summary>
    public GameObject drum1;
    public GameObject drum2;
    public GameObject drum3;
    public GameObject drum4;

    /// <summary>
    /// Highlight overlays whose Image is enabled and given a sprite to mark a hit; drum1H belongs
    /// to drum1, and so on up to drum4H.
    /// </summary>
    public GameObject drum1H;
    public GameObject drum2H;
    public GameObject drum3H;
    public GameObject drum4H;

    public Sprite redH;
    public Sprite greenH;
    public Sprite yellowH;

    /// <summary>
    /// playersTurn enables input checking, start requests the first AI move, and aiDrumHit requests
    /// playback of the sequence; each flag is cleared by the code that consumes it.
    /// </summary>
    public bool playersTurn = false;
    public bool start = false;
    public bool aiDrumHit = false;
    /// <summary>
    /// turn counts completed rounds, and while a round is in play ai_moves holds turn+1 moves; hits
    /// is the index of the next move the player must match.
    /// </summary>
    public int turn = 0;
    public int maxTurns = 14;
    public int hits = 0;
    public int turnsToWin = 5;

    /// <summary>
    /// score counts rounds finished without a single wrong hit; correctHit tracks that for the
    /// current round and is cleared by hitDrum on a red hit.
    /// </summary>
    public int score = 0;
    public Text scoreText;
    public bool correctHit = true;
    /// <summary>
    /// Appended to score to build the display, so a score of 3 shows "3/5"; startGame and resetGame
    /// change it together with turnsToWin.
    /// </summary>
    public string scoreTextTemplate = "/5";

    public bool nextTurn = false;

    public bool freeplay = false;

    /// <summary>
    /// The AI sequence; each entry stores a drum number and how long that drum stays lit during
    /// playback.
    /// </summary>
    public List<drumInfo> ai_moves;
    /// <summary>
    /// Range in seconds for each new move's playback duration; startGame narrows it on medium and
    /// hard, so sequences play faster.
    /// </summary>
    private float maxTime = 1f;
    private float minTime = 0.7f;

    public string difficulty;

    public Text drumTitle;
    public Text finalScore;
    public Image adinkraImage;
    public Sprite donoImage1;
    public Sprite donoImage2;
    public Sprite donoImage3;
    public GameObject inventory; 
    /// <summary>
    /// Guards the adinkra unlock so that it runs only for the first game finished.
    /// </summary>
    public bool dono_unlocked = true;


    public GameObject adinkra_button;
    public GameObject adinkra_button2;
    


    /// <summary>
    /// Starts with an empty sequence; the first move is added only after startGame sets start.
    /// </summary>
    void Start()
    {
        ai_moves = new List<drumInfo>();
    }

    void Update()
    {
        //End game
        if(turn == turnsToWin)
        {
            // Game over: turn reaching turnsToWin means every round was completed. Thresholds
            // differ by difficulty because the highest possible score equals turnsToWin (5, 10 or
            // 15). A difficulty other than these three leaves the title and image unchanged.
            if (difficulty == "easy") {
                switch(score)
                {
                    case 0:
                    case 1:
                    case 2:
                        drumTitle.text = "You are a novice drummer!";
                        adinkraImage.sprite = donoImage1;
                        break;
                    case 3:
                    case 4:
                        drumTitle.text = "You are an adequate drummer!";
                        adinkraImage.sprite = donoImage2;
                        break;
                    case 5:
                        drumTitle.text = "You are a master drummer!";
                        adinkraImage.sprite = donoImage3;
                        break;
                }
            } else if (difficulty == "medium") {
                switch(score)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        drumTitle.text = "You are a novice drummer!";
                        adinkraImage.sprite = donoImage1;
                        break;
                    case 6:
                    case 7:
                    case 8:
                        drumTitle.text = "You are an adequate drummer!";
                        adinkraImage.sprite = donoImage2;
                        break;
                    case 9:
                    case 10:
                        drumTitle.text = "You are a master drummer!";
                        adinkraImage.sprite = donoImage3;
                        break;
                }
            } else if (difficulty == "hard") {
                switch(score)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                        drumTitle.text = "You are a novice drummer!";
                        adinkraImage.sprite = donoImage1;
                        break;
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                        drumTitle.text = "You are an adequate drummer!";
                        adinkraImage.sprite = donoImage2;
                        break;
                    case 14:
                    case 15:
                        drumTitle.text = "You are a master drummer!";
                        adinkraImage.sprite = donoImage3;
                        break;
                }
            }
            // finalScore holds the prefix set by resetGame, so this produces, for example, "Your
            // final score is: 4/5". It appends rather than assigns, so the prefix must be restored
            // before each game.
            finalScore.text = finalScore.text + scoreText.text;

            if (dono_unlocked) {
                // Records this GameObject's name as an unlocked adinkra and saves the inventory,
                // then enables the linked button or buttons and destroys each one's "Lock" child;
                // the second button is optional.
                inventory.GetComponent<InventoryManager>().adinkras.Add(name);
                inventory.GetComponent<InventoryManager>().writeToFile();
                    
                adinkra_button.GetComponent<Button>().enabled = true;
                Destroy(adinkra_button.transform.Find("Lock").gameObject);
                if (adinkra_button2 != null) {
                    adinkra_button2.GetComponent<Button>().enabled = true;
                    Destroy(adinkra_button2.transform.Find("Lock").gameObject);
                }
                dono_unlocked = false;
            }
            gameObject.transform.Find("Win Panel").gameObject.SetActive(true);
            // Resetting turn makes this branch false on the next frame, so the end screen is set
            // up only once. Stopping coroutines also drops any pending AI turn or highlight timer,
            // so timeScale and the highlights are restored by hand.
            turn = 0;
            StopAllCoroutines();
            Time.timeScale = 1f;
            for (int drum = 1; drum <= 4; drum++) disableHighlight(drum);
        }
        else
        {
            if(start)
            {
                // Cleared first so that the opening move is added only once; aiTurn sets
                // aiDrumHit, which the check further down picks up in this same frame.
                start = false;
                aiTurn(false);
            }

            //Free play mode activation
            if(freeplay)
            {
                // Free play only sounds the drum and lights it green for one second; it does not
                // touch the sequence or the score.
                if(Input.GetButtonDown("Drum - A"))
                {
                    drum1.GetComponent<AudioSource>().Play();
                    drum1H.GetComponent<Image>().sprite = greenH;
                    drum1H.GetComponent<Image>().enabled = true;
                    StartCoroutine(waitToDisable(1));
                }
                else if(Input.GetButtonDown("Drum - W"))
                {
                    drum2.GetComponent<AudioSource>().Play();
                    drum2H.GetComponent<Image>().sprite = greenH;
                    drum2H.GetComponent<Image>().enabled = true;
                    StartCoroutine(waitToDisable(2));
                }
                else if(Input.GetButtonDown("Drum - D"))
                {
                    drum3.GetComponent<AudioSource>().Play();
                    drum3H.GetComponent<Image>().sprite = greenH;
                    drum3H.GetComponent<Image>().enabled = true;
                    StartCoroutine(waitToDisable(3));
                }
                else if(Input.GetButtonDown("Drum - S"))
                {
                    drum4.GetComponent<AudioSource>().Play();
                    drum4H.GetComponent<Image>().sprite = greenH;
                    drum4H.GetComponent<Image>().enabled = true;
                    StartCoroutine(waitToDisable(4));
                }
            }

            //Taking player input;
            if(playersTurn)
            {
                //drum A
                if(Input.GetButtonDown("Drum - A"))
                {
                    // Checks the pressed drum against the move at position hits. Example: with
                    // turn 2 the sequence has 3 moves, so the third correct press makes hits 3,
                    // which is greater than 2, and the round ends.
                    if(ai_moves[hits].name == 1)
                    {
                        hitDrum(1, true, true);
                        hits++;
                        // The round ends once all turn+1 moves are matched. The score rises only
                        // if no wrong hit happened in this round, including during earlier
                        // replays.
                        if(hits > turn)
                        {
                            if(correctHit)
                            {
                                score++;
                            }
                            correctHit = true;
                            scoreText.text = score + scoreTextTemplate;
                            hits = 0;
                            turn++;
                            playersTurn = false;
                            // waitForAI(false) appends a new move, so the next round's sequence is
                            // one move longer.
                            StartCoroutine(waitForAI(false));
                        }
                    }
                    else
                    {
                        // A wrong drum lights red, clears correctHit, restarts matching from the
                        // first move and has the AI replay the same sequence unchanged.
                        hitDrum(1, true, false);
                        hits = 0;
                        playersTurn = false;
                        StartCoroutine(waitForAI(true));
                    }
                }
                //drum W
                else if(Input.GetButtonDown("Drum - W"))
                {
                    // Same handling as drum A, checked against drum number 2.
                    if(ai_moves[hits].name == 2)
                    {
                        hitDrum(2, true, true);
                        hits++;
                        if(hits > turn)
                        {
                            if(correctHit)
                            {
                                score++;
                            }
                            correctHit = true;
                            scoreText.text = score + scoreTextTemplate;
                            hits = 0;
                            turn++;
                            playersTurn = false;
                            StartCoroutine(waitForAI(false));
                        }
                    }
                    else
                    {
                        hitDrum(2, true, false);
                        hits = 0;
                        playersTurn = false;
                        StartCoroutine(waitForAI(true));
                    }
                }
                //drum D
                else if(Input.GetButtonDown("Drum - D"))
                {
                    // Same handling as drum A, checked against drum number 3.
                    if(ai_moves[hits].name == 3)
                    {
                        hitDrum(3, true, true);
                        hits++;
                        if(hits > turn)
                        {
                            if(correctHit)
                            {
                                score++;
                            }
                            correctHit = true;
                            scoreText.text = score + scoreTextTemplate;
                            hits = 0;
                            turn++;
                            playersTurn = false;
                            StartCoroutine(waitForAI(false));
                        }
                    }
                    else
                    {
                        hitDrum(3, true, false);
                        hits = 0;
                        playersTurn = false;
                        StartCoroutine(waitForAI(true));
                    }
                }
                //drum S
                else if(Input.GetButtonDown("Drum - S"))
                {
                    // Same handling as drum A, checked against drum number 4.
                    if(ai_moves[hits].name == 4)
                    {
                        hitDrum(4, true, true);
                        hits++;
                        if(hits > turn)
                        {
                            if(correctHit)
                            {
                                score++;
                            }
                            correctHit = true;
                            scoreText.text = score + scoreTextTemplate;
                            hits = 0;
                            turn++;
                            playersTurn = false;
                            StartCoroutine(waitForAI(false));
                        }
                    }
                    else
                    {
                        hitDrum(4, true, false);
                        hits = 0;
                        playersTurn = false;
                        StartCoroutine(waitForAI(true));
                    }
                }
            }

            //Play ai sequence for player to repeat
            if(aiDrumHit)
            {
                // The flag is cleared right away, so only one playback coroutine starts per
                // request.
                StartCoroutine(drumSeq());
                aiDrumHit = false;
            }
        }
    }

    //Functions
    //Start game
    public void startGame()
    {
        // Easy has no branch here: it uses the field defaults or those restored by resetGame,
        // which are 0.7 to 1 s per move and 5 rounds. The next Update sees start and adds the
        // first move.
        start = true;

        if(difficulty == "medium")
        {
            minTime = .4f;
            maxTime = .5f;
            turnsToWin = 10;
            score = 0;
            scoreText.text = "0/10";
            scoreTextTemplate = "/10";
        }
        else if(difficulty == "hard")
        {
            minTime = .2f;
            maxTime = .3f;
            turnsToWin = 15;
            score = 0;
            scoreText.text = "0/15";
            scoreTextTemplate = "/15";
        }
    }

    //Reset game variables
    public void resetGame()
    {
        // Playback and timer coroutines change Time.timeScale and the highlights while they run,
        // so they are stopped first and timeScale is forced back to 1.
        StopAllCoroutines();
        Time.timeScale = 1f;
        playersTurn = false;
        start = false;
        aiDrumHit = false;
        turn = 0;
        maxTurns = 14;
        hits = 0;
        turnsToWin = 5;
        nextTurn = false;
        // A fresh list drops the previous sequence, so the next game starts again from a single
        // move.
        ai_moves = new List<drumInfo>();

        drum1H.GetComponent<Image>().enabled = false; 
        drum2H.GetComponent<Image>().enabled = false; 
        drum3H.GetComponent<Image>().enabled = false; 
        drum4H.GetComponent<Image>().enabled = false;

        maxTime = 1f;
        minTime = 0.7f;

        score = 0;
        correctHit = true;
        scoreText.text = "0/5";
        scoreTextTemplate = "/5";
        // Restores the prefix that Update appends the score to when the game ends.
        finalScore.text = "Your final score is: ";
    }

    //Toggle free play
    public void setFreePlay(bool active)
    {
        freeplay = active;
    }
    
    //Give difficulty
    public void setDifficulty(string diff)
    {
        // The end-of-game rating recognizes "easy", "medium" and "hard"; startGame changes
        // settings only for "medium" and "hard".
        difficulty = diff;
    }

    //Giving highlight based on if player or AI
    private void hitDrum(int drum, bool player, bool correct)
    {
        //AI hits
        if(!player)
        {
            // AI hits light yellow and are not cleared here; drumSeq hides each highlight after
            // that move's duration.
            switch(drum)
            {
            case 1:
                drum1.GetComponent<AudioSource>().Play();
                drum1H.GetComponent<Image>().sprite = yellowH;
                drum1H.GetComponent<Image>().enabled = true;
                break;
            case 2:
                drum2.GetComponent<AudioSource>().Play();
                drum2H.GetComponent<Image>().sprite = yellowH;
                drum2H.GetComponent<Image>().enabled = true;
                break;
            case 3:
                drum3.GetComponent<AudioSource>().Play();
                drum3H.GetComponent<Image>().sprite = yellowH;
                drum3H.GetComponent<Image>().enabled = true;
                break;
            case 4:
                drum4.GetComponent<AudioSource>().Play();
                drum4H.GetComponent<Image>().sprite = yellowH;
                drum4H.GetComponent<Image>().enabled = true;
                break;
            default:
                Debug.Log("No drum found");
                break;
            }
        }
        //Player hits
        else
        {
            switch(drum)
            {
            case 1:
                drum1.GetComponent<AudioSource>().Play();
                // A player hit lights green or red and hides itself after one second; red also
                // marks the round as flawed through correctHit.
                if(correct)
                {
                    drum1H.GetComponent<Image>().sprite = greenH;
                }
                else
                {
                    drum1H.GetComponent<Image>().sprite = redH;
                    correctHit = false;
                }
                drum1H.GetComponent<Image>().enabled = true;
                StartCoroutine(waitToDisable(1));
                break;
            case 2:
                drum2.GetComponent<AudioSource>().Play();
                if(correct)
                {
                    drum2H.GetComponent<Image>().sprite = greenH;
                }
                else
                {
                    drum2H.GetComponent<Image>().sprite = redH;
                    correctHit = false;
                }
                drum2H.GetComponent<Image>().enabled = true;
                StartCoroutine(waitToDisable(2));
                break;
            case 3:
                drum3.GetComponent<AudioSource>().Play();
                if(correct)
                {
                    drum3H.GetComponent<Image>().sprite = greenH;
                }
                else
                {
                    drum3H.GetComponent<Image>().sprite = redH;
                    correctHit = false;
                }
                drum3H.GetComponent<Image>().enabled = true;
                StartCoroutine(waitToDisable(3));
                break;
            case 4:
                drum4.GetComponent<AudioSource>().Play();
                if(correct)
                {
                    drum4H.GetComponent<Image>().sprite = greenH;
                }
                else
                {
                    drum4H.GetComponent<Image>().sprite = redH;
                    correctHit = false;
                }
                drum4H.GetComponent<Image>().enabled = true;
                StartCoroutine(waitToDisable(4));
                break;
            default:
                Debug.Log("No drum found");
                break;
            }
        }
    }

    //Disabling highlight
    private void disableHighlight(int drum)
    {
        // Only hides the overlay; the sprite stays as it is until the next hit replaces it.
        switch(drum)
        {
            case 1:
                drum1H.GetComponent<Image>().enabled = false; 
                break;
            case 2:
                drum2H.GetComponent<Image>().enabled = false; 
                break;
            case 3:
                drum3H.GetComponent<Image>().enabled = false; 
                break;
            case 4:
                drum4H.GetComponent<Image>().enabled = false; 
                break;
            default:
                Debug.Log("No drum highlight found");
                break;
        } 
    }

    //AI's turn
    private void aiTurn(bool redo)
    {
        // With redo true no move is added, so the existing sequence is replayed after a mistake.
        if(!redo)
        {
            drumInfo tempInfo = new drumInfo();
            // Integer Random.Range excludes its upper bound, so the drum is 1 to 4; the float
            // overload includes both ends, giving for example 0.7 to 1 s on easy.
            tempInfo.name = Random.Range(1,5);
            tempInfo.time = Random.Range(minTime, maxTime);
                
            ai_moves.Add(tempInfo);
        }
        // Picked up by Update, which then starts drumSeq.
        aiDrumHit = true;
    }

    //Play order for AI sequence
    IEnumerator drumSeq()
    {
        // WaitForSeconds runs on scaled time, so timeScale is set to 1 to make each wait last
        // move.time real seconds; the earlier scale is restored afterwards.
        float temp = Time.timeScale;
        Time.timeScale = 1f;
        foreach(drumInfo move in ai_moves)
        {
            hitDrum(move.name, false, true);
            yield return new WaitForSeconds(move.time);
            disableHighlight(move.name);
       }
       Time.timeScale = temp;
       // Player input is accepted only after the whole sequence has played.
       playersTurn = true;
    }

    //Wait for 1 second for player hit to go away
    IEnumerator waitToDisable(int drum)
    {
        // Uses the same timeScale handling as drumSeq, so a player highlight stays lit for one
        // real second.
        float temp = Time.timeScale;
        Time.timeScale = 1f;
        yield return new WaitForSeconds(1);
        disableHighlight(drum);
        Time.timeScale = temp;
    }

    //Wait before next AI turn
    IEnumerator waitForAI(bool redo)
    {        
        float temp = Time.timeScale;
        // At a scale of 2, the one-second scaled wait takes about half a second of real time
        // before the next AI turn.
        Time.timeScale = 2f;
        yield return new WaitForSeconds(1);
        Time.timeScale = temp;
        aiTurn(redo);
    }

    //Struct for AI sequence information
    public struct drumInfo 
    {
        /// <summary>
        /// name is the drum number from 1 to 4; time is the number of seconds that drum stays lit
        /// before the next move.
        /// </summary>
        public int name;
        public float time;
    };
}
