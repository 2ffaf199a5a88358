/*
 * Controls one answer card through collection, display, choice and discard, and keeps static
 * tables shared by every card. In platform levels, the player's capsule touching a card collects
 * it. The card is sent toward the we_bar, its jump boost is applied and it joins readyFeeling.
 * When the player picks a card, the other collected cards are sent back to their saved spots. In
 * the card level a chosen card fills the first free inventory slot of three, or starts a discard
 * decision between the new card and the three held ones. Hover methods show the card's answer in a
 * shared speech bubble and frame the card with a child border sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardHandle : MonoBehaviour
{
    /// <summary>
    /// The card just brought in when all three inventory slots were full; HandleDiscardDecision
    /// moves it into the slot that was freed.
    /// </summary>
    public static GameObject newCardAtDiscard = null;
    /// <summary>
    /// Grid of live cards indexed by feeling row and card number; row 2 holds wisdom cards. An
    /// entry is set to null once its card leaves the field.
    /// </summary>
    public static GameObject[,] theCards;
    /// <summary>
    /// Inventory slots; the card logic fills only indices 0 to 2, and a card's slot index is
    /// mirrored in its myInventoryNum.
    /// </summary>
    public static GameObject[] inventory = new GameObject[6];
    /// <summary>
    /// Cards collected in a platform level that are still waiting on a choice; NonChoiceHandle
    /// returns every entry except the chosen card.
    /// </summary>
    public static List<GameObject> readyFeeling = new List<GameObject>();

    //toggle stuff
    public static List<GameObject> toggleChoices = new List<GameObject>();
    public static List<GameObject>[] toggleColumns = new List<GameObject>[3];
    public static int toggleNum = 0;
    public static int toggleNumColumn = 2;
    public static GameObject togglePick;

    //needed by card level
    public static GameObject[,] starCardCount = new GameObject[2, 6];

    public int statementID;
    public string myText;
    public string myAnswer;
    public int myFeeling;
    public string myFeelingWord;
    public int myNum;
    public Vector3 myPos;
    public Quaternion myRot;
    public Vector3 myScale;
    /// <summary>
    /// -1000 means the card is in no inventory slot; otherwise it is the slot index.
    /// </summary>
    public int myInventoryNum = -1000;
    /// <summary>
    /// -1000 means the card is not up for discard; otherwise 0 marks the new card and 1 to 3 mark
    /// the held cards.
    /// </summary>
    public int discard = -1000;
    private tk2dAnimatedSprite anim;
    /// <summary>
    /// Set to 1 when a chosen wisdom card is moved off the field in a platform level.
    /// </summary>
    public int deleteCue;
    /// <summary>
    /// Vertical drift per frame at 60 fps, applied while the player is near a card with aChoice 1.
    /// </summary>
    public float driftY;
    public GameObject radiusIt;
    public float radiusDrift = 10f;
    public tk2dTextMesh childText;
    public float red = 1f;
    public float green = 1f;
    public float blue = 1f;
    public static Vector3[] wisdomSpots;
    public static Vector3[] feelSpots;
    public static GameObject inventorySprite;
    private int achievement;
    public static GameObject bubbleResponse;
    public static tk2dTextMesh bubbleResponseText;
    public GameObject myBorder;
    /// <summary>
    /// 2 marks a card collected by the player, 1 lets the card drift near the player, and 0 clears
    /// both.
    /// </summary>
    public int aChoice;
    public static bool choseWisdomInPlatformer = true;

    //needed for banging on weBar
    private GameObject weBarPoint;
    /// <summary>
    /// Pitch of the collect beep, shared by all cards so that back-to-back pickups sound different.
    /// </summary>
    private static float collectPitch = 0.9f;

    /// <summary>
    /// Resets the shared static state before a new run; theCards must already be allocated, since
    /// only its entries are cleared.
    /// </summary>
    public static void InitStaticVarsCardHandle()
    {
        newCardAtDiscard = null;

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < Globe.feelingCount[i]; j++)
            {
                theCards[i, j] = null;
            }
        }
        for (int j = 0; j < 4; j++)
        {
            inventory[j] = null;
        }
        readyFeeling.Clear();
        toggleChoices.Clear();
        toggleNum = 0;
        togglePick = null;

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                starCardCount[i, j] = null;
            }
        }

        choseWisdomInPlatformer = true;
    }
    //==============
    public void StartMe()
    {
        // Each child is expected to carry a tk2dTextMesh. The label is the text plus a one-based
        // number, so myNum 0 shows as "... 1".
        foreach (Transform child in transform)
        {
            tk2dTextMesh tm = child.GetComponent<tk2dTextMesh>();
            tm.text = myText + " " + (myNum + 1);
            if (myFeeling == 2)
            {
                tm.text = "Wisdom ";
            }
            tm.Commit();
            childText = tm;
        }

        //card border
        myBorder = (GameObject)Instantiate(Resources.Load("cardBorder"));
        // The border is kept across level loads and is then parented to the card, so it moves with
        // it.
        DontDestroyOnLoad(myBorder);
        myBorder.transform.position = transform.position;
        myBorder.transform.Translate(0f, 0f, 0.1f);
        myBorder.transform.parent = transform;

        //fix it because the parent scale plays in
        Vector3 csScale = transform.localScale;
        // A child's local scale is multiplied by the parent's scale, so scaling the border by the
        // card's own scale times 0.08 keeps it small until hover enlarges it.
        myBorder.transform.localScale = new Vector3(csScale.x * 0.08f, csScale.y * 0.08f, csScale.z);
    }
    //==============
    public void LoadIt(int offset, float extraOffset)
    {
        // Places the card at its saved position shifted on x. For example, myPos.x 3 with offset
        // 20 and extraOffset 0.5 gives x 23.5.
        float newX = myPos[0] + offset + extraOffset;
        transform.position = new Vector3(newX, myPos[1], myPos[2]);
        transform.rotation = myRot;
        transform.localScale = myScale;
        GetComponent<BoxCollider>().enabled = true;
        myBorder.GetComponent<MeshRenderer>().enabled = false;

        weBarPoint = null;
        // The we_bar is tracked only in room levels other than room_A; Update uses it to trigger
        // the swallow once a collected card gets close.
        if (Application.loadedLevelName.Contains("room") && !Application.loadedLevelName.Contains("room_A"))
        {
            weBarPoint = GameObject.Find("we_bar");
        }
    }
    //====================
    public void MouseIsOver()
    {
        // Only held cards, discard candidates or collected cards react to hover.
        if (myInventoryNum != -1000 || discard != -1000 || aChoice == 2)
        {
            bool display = true;
            // In room levels, once state passes 6 a choice is in progress, so the bubble is left
            // as it is.
            if (Globe.state > 6f && Application.loadedLevelName.Contains("room"))
            {
                display = false;
            }

            if (display)
            {
                //bubble display
                string answer = myAnswer;
                int catID = Manage.currentCategory;
                // Room answers from categories above 1 are shown in past tense through TenseFix.
                if (Application.loadedLevelName.Contains("room") && catID > 1)
                {
                    answer = TenseFix(myAnswer);
                }
                bubbleResponseText.text = answer;
                float yOffset = 0.15f;
                // Answers longer than 70 characters are raised less, from 0.15 to 0.09, which
                // leaves room for the extra lines.
                if (answer.Length > 70)
                {
                    yOffset = 0.09f;
                }
                bubbleResponseText.transform.localPosition = new Vector3(bubbleResponseText.transform.localPosition.x, yOffset, bubbleResponseText.transform.localPosition.z);
                bubbleResponseText.Commit();

                //card border
                Vector3 csScale = transform.localScale;
                // Only cards with an x scale below 2 get the enlarged border, at 1.01 times the
                // card's local scale.
                if (csScale[0] < 2f)
                {
                    myBorder.transform.localScale = new Vector3(csScale.x * 1.01f, csScale.y * 1.01f, csScale.z);
                    myBorder.GetComponent<MeshRenderer>().enabled = true;
                    if (!Application.loadedLevelName.Contains("stairway"))
                    {
                        myBorder.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }

                //only change color if the stairs
                if (Application.loadedLevelName.Contains("stairway"))
                {
                    // On stairway levels a held card's alpha follows the inventory backdrop's
                    // alpha, so both fade together.
                    if (myInventoryNum != -1000)
                    {
                        GetComponent<tk2dSprite>().color = new Color(GetComponent<tk2dSprite>().color.r, GetComponent<tk2dSprite>().color.g, GetComponent<tk2dSprite>().color.b, inventorySprite.GetComponent<tk2dSprite>().color.a);
                    }
                }

                if (aChoice == 2)
                {
                    myBorder.GetComponent<FlashCard>().enabled = true;
                    myBorder.GetComponent<FlashCard>().InitIt();
                }

                if (Application.loadedLevelName == "stairway1")
                {
                    // Each hover event raises the inventory backdrop's alpha by 0.2 while it is
                    // below 1.
                    float h = inventorySprite.GetComponent<tk2dSprite>().color.a;
                    if (h < 1f)
                    {
                        h += 0.2f;
                        float r = inventorySprite.GetComponent<tk2dSprite>().color.r;
                        float g = inventorySprite.GetComponent<tk2dSprite>().color.g;
                        float b = inventorySprite.GetComponent<tk2dSprite>().color.b;
                        inventorySprite.GetComponent<tk2dSprite>().color = new Color(r, g, b, h);
                    }
                }
            }
        }
    }
    //====================
    public void MouseIsExit()
    {
        // After a platform choice (state 7), the answer stays in the bubble outside the cards
        // level. Otherwise leaving the card clears it.
        if (Globe.state != 7f || Application.loadedLevelName == "cards")
        {
            bubbleResponseText.text = string.Empty;
            bubbleResponseText.Commit();

            borderOff();
        }
    }
    //=======
    private void borderOff()
    {
        // Shrinks the border back to 0.1 of the card scale, hides it, resets it to white and stops
        // its flashing.
        Vector3 csScale = transform.localScale;
        myBorder.transform.localScale = new Vector3(csScale.x * 0.1f, csScale.y * 0.1f, csScale.z);
        myBorder.GetComponent<MeshRenderer>().enabled = false;
        myBorder.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        myBorder.GetComponent<FlashCard>().enabled = false;
    }
    //=======
    public void HandleDiscardDecision()
    {
        // A slot index of 0 or more means a held card was picked for discard. Its slot is saved
        // before PushOneCardOut resets myInventoryNum, and the waiting new card takes that slot.
        if (myInventoryNum >= 0) //scenario of discard at inventory card choice
        {
            int invNum = myInventoryNum;
            PushOneCardOut(myNum);
            //replace it at the put back spot
            newCardAtDiscard.GetComponent<CardHandle>().PutOneCardInInventory(invNum);
        }
        else
        {
            // Picking the new card itself leaves the inventory as it was, so only the continue
            // button is brought back.
            GameObject.Find("continueButton").GetComponent<ContinueButton>().ChangeState(true, 1.5f, true);
        }

        //take the comment off each card
        DiscardText(transform.gameObject, string.Empty, true);
        if (inventory[0] != null)
        {
            DiscardText(inventory[0], string.Empty, true);
        }
        if (inventory[1] != null)
        {
            DiscardText(inventory[1], string.Empty, true);
        }
        if (inventory[2] != null)
        {
            DiscardText(inventory[2], string.Empty, true);
        }

        // The picked card is destroyed, whichever card it was; the held cards stay.
        DestroyObject(transform.gameObject);
    }
    //=========
    private void DiscardText(GameObject sprite, string extra, bool changeDiscard)
    {
        // Only children whose name contains "Text" are relabelled, as text plus one-based number
        // plus the suffix.
        CardHandle csCardHandle = sprite.GetComponent<CardHandle>();

        foreach (Transform child in sprite.transform)
        {
            if (child.name.Contains("Text"))
            {
                tk2dTextMesh tm = child.GetComponent<tk2dTextMesh>();
                tm.text = csCardHandle.myText + " " + (csCardHandle.myNum + 1) + extra;
                tm.Commit();
            }
        }

        if (changeDiscard)
        {
            csCardHandle.discard = -1000;
        }
    }
    //=======
    public void CardLevelCardChosen()
    {
        // Detaching wisdom and inventory cards and radius children is delayed 0.1 s.
        StartCoroutine(CleanChildren(0.1f));
        // Only collected feeling cards, not wisdom cards, go into the inventory; aChoice is
        // cleared afterwards so the card can't be added twice.
        if (myFeeling < 2)
        {
            if (aChoice == 2)
            {
                PutCardsInInventory();
                aChoice = 0;
            }
        }
        borderOff();
    }
    //=======
    public void PlatformLevelCardChosen()
    {
        // The state check lets only the first pick count, because state is set to 7 right after
        // it.
        if (Globe.state < 7f)
        {
            StartCoroutine(CleanChildren(0.5f));
            Globe.state = 7f;
            Globe.displayAnswer = myAnswer;
            GameObject.Find("guiClockHold").GetComponent<GuiRoom>().HandleStates();
            if (myFeeling < 2)
            {
                // Feeling cards are pushed off the field and out of the grid.
                PushOneCardOut(myNum);
            }
            else
            {
                // A wisdom card is moved 10000 units away on x, both now and in myPos, so a later
                // LoadIt keeps it off screen.
                choseWisdomInPlatformer = true;
                myPos = new Vector3(10000, 0, 0);
                deleteCue = 1;
                transform.Translate(10000f, 0f, 0f);
            }

            // The answer stays up for 0.1 s per character, with a minimum of 3.5 s. A 50-character
            // answer waits 5 s, and a 20-character one is raised from 2 s to 3.5 s.
            float pauseBit = Globe.displayAnswer.Length * 0.1f;
            if (pauseBit < 3.5f)
            {
                pauseBit = 3.5f;
            }

            // In room_A levels the pick is logged and the cards level is loaded after the pause.
            // The last room loads the movie after a fixed 5.5 s with the end song.
            if (Application.loadedLevelName.Contains("room_A"))
            {
                GameObject qMaster = (GameObject)Instantiate(Resources.Load("QueryGameObject"));
                qMaster.GetComponent<QueryLogPlayer>().PublicLogPlayerStart(Manage.currentFigureID, Manage.currentFigureName, Globe.displayAnswer, myFeeling, myNum, Manage.currentCategory, Manage.currentFigureSprite, statementID, Application.loadedLevelName);
                if (Application.loadedLevelName.Contains("room_Alast"))
                {
                    pauseBit = 5.5f;
                    LoadAnswers.PublicOneSoundVolume(0.02f, -0.0025f, 0f, Globe.windSound, false);
                    // The end song object is created only once and is kept in Globe for reuse.
                    if (Globe.endMusic == null)
                    {
                        Globe.endMusic = (GameObject)Instantiate(Resources.Load("EndSongObject"));
                    }
                    Globe.endMusic.GetComponent<AudioSource>().Play();
                    StartCoroutine(CallLoadLevel(pauseBit, "movie", true));
                }
                else
                {
                    StartCoroutine(CallLoadLevel(pauseBit, "cards", true));
                }
            }
            else
            {
                GameObject qMaster = (GameObject)Instantiate(Resources.Load("QueryGameObject"));
                qMaster.GetComponent<QueryLogPlayer>().PublicLogPlayerStart(Manage.currentFigureID, Manage.currentFigureName, Globe.displayAnswer, myFeeling, myNum, Manage.currentCategory, Manage.currentFigureSprite, statementID, Application.loadedLevelName);
                // Outside room_A, the scene stays loaded and the GUI moves to state 8 once the
                // pause ends.
                StartCoroutine(ChangeGoalStateHere(pauseBit, 8));
            }
        }
    }
    //=========
    IEnumerator ChangeGoalStateHere(float waitTime, int state)
    {
        // Waits, then sets the global state and asks the room GUI to react to it.
        yield return new WaitForSeconds(waitTime);
        Globe.state = state;
        GameObject.Find("guiClockHold").GetComponent<GuiRoom>().HandleStates();
    }
    //=========
    IEnumerator CallLoadLevel(float waitTime, string level, bool doDestroy)
    {
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevel(level);
    }
    //===========
    private void PushOneCardOut(int theNum)
    {
        // Indexes inventory with myInventoryNum, so this expects the card to be in a slot. It then
        // clears the slot, the card's index and its grid entry.
        inventory[myInventoryNum] = null;
        myInventoryNum = -1000;
        
        // Moving the card and its saved position far off on x keeps it out of view after any later
        // LoadIt.
        myPos = new Vector3(100000, 0, 0);
        transform.Translate(100000f, 0f, 0f);

        theCards[myFeeling, myNum] = null;
    }
    //================
    private void PutCardsInInventory()
    {
        // Slots are filled in order 0, 1, 2; a fourth card starts the discard decision.
        if (inventory[0] == null)
        {
            PutOneCardInInventory(0);
        }
        else if (inventory[1] == null)
        {
            PutOneCardInInventory(1);
        }
        else if (inventory[2] == null)
        {
            PutOneCardInInventory(2);
        }
        else
        {
            PrepDiscardDecision();
        }
    }
    //======================
    private void PrepDiscardDecision()
    {
        // Labels the new card and the three held cards as discard candidates, with the new card
        // marked 0.
        GameObject.Find("manager_level").GetComponent<LoadAnswers>().TallyToggleChoices(0f, true);
        //put a message above each card that they're discarding
        DiscardChoice(0, true);
        inventory[0].GetComponent<CardHandle>().DiscardChoice(1, false);
        inventory[1].GetComponent<CardHandle>().DiscardChoice(2, false);
        inventory[2].GetComponent<CardHandle>().DiscardChoice(3, false);

        //move the new card to the discard spot
        if (transform.gameObject.GetComponent<Scoot>() != null)
        {
            DestroyImmediate(GetComponent<Scoot>());
        }
        transform.gameObject.AddComponent<Scoot>();
        // The discard spot is one unit left of the second inventory spot, at z 0.5.
        Vector3 spot = new Vector3(feelSpots[1].x + 1f * -1f, feelSpots[1].y, 0.5f);
        transform.gameObject.GetComponent<Scoot>().InitIt(spot, true, false, false, -0.1f, 0.005f, 0.1f);

        NonChoiceHandle();
    }
    //==========
    private void DiscardChoice(int i, bool isNewCard)
    {
        DiscardText(transform.gameObject, "\nDiscard This?", false);
        discard = i;
        if (isNewCard)
        {
            newCardAtDiscard = transform.gameObject;
        }
        toggleChoices.Add(transform.gameObject);
    }
    //==========
    private void PutOneCardInInventory(int i)
    {
        // Sets the slot and the card's index together, then moves the card toward that slot's spot
        // and removes it from the field grid.
        inventory[i] = transform.gameObject;
        myInventoryNum = i;
        if (GetComponent<Scoot>() != null)
        {
            DestroyImmediate(GetComponent<Scoot>());
        }

        transform.gameObject.AddComponent<Scoot>();
        transform.gameObject.GetComponent<Scoot>().InitIt(feelSpots[i], true, false, false, -0.1f, 0.01f, 0.1f);

        theCards[myFeeling, myNum] = null;

        NonChoiceHandle();

        // Brings back the continue button and plays the select sound.
        GameObject.Find("continueButton").GetComponent<ContinueButton>().ChangeState(true, 1.6f, true);

        //create the select sound
        GameObject sObject = (GameObject)Instantiate(Resources.Load("choiceObject"));
        sObject.GetComponent<AudioSource>().Play();
    }
    //====================
    private void NonChoiceHandle()
    {
        //move past choices back to we bar
        int there = 0;
        // Every other collected card loses aChoice and is sent back to its saved myPos. If any are
        // sent back, the we_bar plays its swallow.
        for (int i = 0; i < readyFeeling.Count; i++)
        {
            if (readyFeeling[i] != null && readyFeeling[i] != transform.gameObject)
            {
                readyFeeling[i].GetComponent<CardHandle>().aChoice = 0;
                StartCoroutine(ReturnNonChoices(0.01f, i));
                there++;
            }
        }

        if (there > 0)
        {
            GameObject.Find("we_bar").GetComponent<WeBarCards>().StartSwallow();
        }

        // The list is cleared 0.2 s later, after the 0.01 s return coroutines have read it by
        // index.
        StartCoroutine(ClearLater(0.2f));
    }
    //====================
    IEnumerator ReturnNonChoices(float waitTime, int i)
    {
        yield return new WaitForSeconds(waitTime);

        // Replaces any running Scoot before sending the card back toward its saved position.
        if (readyFeeling[i].GetComponent<Scoot>() != null)
        {
            DestroyImmediate(readyFeeling[i].GetComponent<Scoot>());
        }
        readyFeeling[i].AddComponent<Scoot>();
        readyFeeling[i].GetComponent<Scoot>().InitIt(readyFeeling[i].GetComponent<CardHandle>().myPos, true, false, false, -0.1f, 0.01f, 0.04f);
    }
    //====================
    IEnumerator ClearLater(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Empties the collected list, then clears aChoice on every remaining feeling card.
        readyFeeling.Clear();
        NoAChoice();
    }
    //===================
    public static void NoAChoice()
    {
        // Scans feeling rows 0 and 1 for the first 13 card numbers; wisdom row 2 is not touched.
        for (int i = 0; i < 13; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                if (theCards[j, i] != null)
                {
                    theCards[j, i].GetComponent<CardHandle>().aChoice = 0;
                }
            }
        }
    }
    //===================
    IEnumerator CleanChildren(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        PublicCleanChildren();
    }
    //===================
    public static void PublicCleanChildren()
    {
        // Skipped on the very first run. Otherwise it unparents the first three wisdom cards found
        // in row 2 and the held cards, and it detaches and moves away every card's radius child.
        if (!Globe.totalFirstTime)
        {
            //hide wisdoms
            int wCount = 0;
            int i = 0;
            // Scans row 2 until three wisdom cards have been found.
            while (wCount < 3)
            {
                if (theCards[2, i] != null)
                {
                    theCards[2, i].transform.parent = null;
                    wCount++;
                }
                i++;
            }

            for (i = 0; i < 3; i++)
            {
                if (inventory[i] != null)
                {
                    inventory[i].transform.parent = null;
                }
            }

            for (int j = 0; j < 3; j++)
            {
                for (i = 0; i < Globe.feelingCount[j]; i++)
                {
                    if (theCards[j, i] != null)
                    {
                        foreach (Transform child in theCards[j, i].transform)
                        {
                            if (child.name.Contains("collectable_cardRadius"))
                            {
                                child.transform.parent = null;
                                child.transform.Translate(9999f, 99999f, 0f);
                            }
                        }
                    }
                }
            }
        }
    }
    //===================
    public static void InventoryVisible(bool vis)
    {
        // Every child of a held card is expected to have a MeshRenderer, because each one is
        // switched along with the card.
        inventorySprite.GetComponent<MeshRenderer>().enabled = vis;
        for (int i = 0; i < 6; i++)
        {
            if (inventory[i] != null)
            {
                inventory[i].GetComponent<MeshRenderer>().enabled = vis;
                foreach (Transform child in inventory[i].transform)
                {
                    child.GetComponent<MeshRenderer>().enabled = vis;
                }
            }
        }
    }
    //===============
    private void OnTriggerEnter(Collider other)
    {
        // Only the player's capsule collects. The card comes 15 units toward the camera and its
        // collider is disabled so the trigger can't fire twice.
        if (other.name == "capsule_controller")
        {
            transform.Translate(0f, 0f, -15f);
            aChoice = 2;
            GetComponent<BoxCollider>().enabled = false;

            GameObject weBar = GameObject.Find("we_bar");
            // Outside room_A the card scoots to one unit above the we_bar.
            if (!Application.loadedLevelName.Contains("room_A"))
            {
                transform.gameObject.AddComponent<Scoot>();
                transform.gameObject.GetComponent<Scoot>().InitIt(weBar.transform.position + new Vector3(0f, 1f, 0f), true, false, true, -0.3f, 1f, 0.1f);
            }

            foreach (Transform child in transform)
            {
                // The pickup radius child is detached and moved far away, so its visual no longer
                // follows the card.
                if (child.name.Contains("collectable_cardRadius"))
                {
                    child.transform.parent = null;
                    child.transform.Translate(9999f, 99999f, 0f);
                }
            }

            readyFeeling.Add(transform.gameObject);

            //make a happy SFX
            if (collectPitch > 1.2f)
            {
                collectPitch = 1.2f;
            }
            if (collectPitch < 0.8f)
            {
                collectPitch = 0.8f;
            }
            float tweak = Random.Range(5, 15) * 0.01f;
            if (collectPitch > 1f)
            {
                collectPitch -= tweak;
            }
            else
            {
                collectPitch += tweak;
            }
            GameObject sObject = (GameObject)Instantiate(Resources.Load("beep1Object"));
            sObject.GetComponent<AudioSource>().pitch = collectPitch;
            sObject.GetComponent<AudioSource>().Play();

            // Every pickup also tries the jump boost, subject to the chapter cap.
            PublicBoostJump(false);
        }
    }
    //============
    public static void PublicBoostJump(bool ignoreCaps)
    {
        // Above the third height cap the larger boost applies.
        float boost = PlatformerControllerJumping.heightBoost;
        if (PlatformerControllerJumping.height > Globe.heightCaps[2])
        {
            boost = PlatformerControllerJumping.heightBoostMax;
        }
        // A boost is given only while the height is at least one unit under the next chapter's
        // cap, unless ignoreCaps is set. Each boost also raises walk speed by 0.04 and the boost
        // count by 1.
        if (PlatformerControllerJumping.height < Globe.heightCaps[Globe.chapter + 1] - 1f || ignoreCaps)
        {
            PlatformerControllerJumping.height += boost;
            PlatformerControllerMovement.walkSpeed += 0.04f;
            print("boost: " + PlatformerControllerJumping.height + " cap: " + Globe.heightCaps[Globe.chapter + 1] + " current chapter: " + Globe.chapter);
            PlatformerControllerJumping.heightBoostCount++;

            float rand = 0f;
            float randY = 0f;
            if (Application.loadedLevelName.Contains("room_A"))
            {
                // In room_A the label is shifted sideways by a random whole number from -4 to 7.
                rand = Random.Range(-4, 8);
            }
            PublicCreateParticle("new_jumpBoost", 180, GameObject.Find("capsule_controller").transform.position + new Vector3(rand, 0, 0));
        }
    }
    //============
    public static void PublicCreateParticle(string theParticle, int delay, Vector3 pos)
    {
        GameObject particle = (GameObject)Instantiate(Resources.Load(theParticle));
        // The label turns whiter as boosts add up. A count of 3 gives colour (0.3, 0.7, 1).
        float colChange = PlatformerControllerJumping.heightBoostCount * 0.1f;
        particle.GetComponent<tk2dTextMesh>().color = new Color(colChange, colChange + 0.4f, 1f, 1f);
        string words = "Jump Strength=";
        // Past 10 boosts, the label is shortened to "Jump=".
        if (PlatformerControllerJumping.heightBoostCount > 10)
        {
            words = "Jump=";
        }
        particle.GetComponent<tk2dTextMesh>().text = words + PlatformerControllerJumping.heightBoostCount;
        particle.GetComponent<tk2dTextMesh>().Commit();
        // The label starts 4 units above the given point and 5 units toward the camera, then fades
        // and is pushed upward.
        particle.transform.position = pos + new Vector3(0, 4f, -5);
        particle.AddComponent<FadeDown>();
        particle.GetComponent<FadeDown>().InitIt(0.01f, delay, 3, 1f);
        particle.GetComponent<Rigidbody>().AddForce(Vector3.up * 10 * 10);
    }
    //============
    private void Update()
    {
        if (driftY != 0f && Globe.thePlayer != null)
        {
            // The drift is scaled by deltaTime times 60, so it equals driftY per frame at 60 fps.
            // It runs only within radiusDrift + 0.5 of a point 2 units below the player.
            if (aChoice == 1)
            {
                float dist = Vector3.Distance(transform.position, Globe.thePlayer.transform.position + new Vector3(0f, -2f, 0f));
                if (dist < radiusDrift + .5f)
                {
                    transform.Translate(0f, driftY * Time.deltaTime * 60f, 0f);
                }
            }

            // When a collected card comes within 4 units of the we_bar vertically, the swallow
            // starts. The reference is then cleared so it starts only once.
            if (aChoice == 2 && weBarPoint != null)
            {
                if (Mathf.Abs(weBarPoint.transform.position.y - transform.position.y) < 4)
                {
                    weBarPoint.GetComponent<WeBar>().StartSwallow ();
                    weBarPoint = null;
                }
            }
        }

        if (Application.loadedLevelName == "stairway1")
        {
            // In stairway1 a held card and its border follow the inventory backdrop's colour and
            // fade.
            if (myInventoryNum != -1000)
            {
                GetComponent<tk2dSprite>().color = new Color(GetComponent<tk2dSprite>().color.r, GetComponent<tk2dSprite>().color.g, GetComponent<tk2dSprite>().color.b, inventorySprite.GetComponent<tk2dSprite>().color.a);
                myBorder.GetComponent<tk2dSprite>().color = inventorySprite.GetComponent<tk2dSprite>().color;
            }
        }
    }
    //===================
    public static string TenseFix(string answer)
    {
        bool fix = true;
        // No tense change is made when the picked card is wisdom, except in twitter and movie
        // levels.
        if (togglePick != null && !Application.loadedLevelName.Contains("twitter") && !Application.loadedLevelName.Contains("movie") && togglePick.GetComponent<CardHandle>().myFeeling == 2)
        {
            fix = false;
        }
        if (fix)
        {
            // " are " becomes " were " except in two fixed phrases, and " be more" becomes " have
            // been more". For example, "They are kind" becomes "They were kind".
            if (!answer.Contains("ou are what you are") && !answer.Contains("I pray that people like"))
            {
                answer = answer.Replace(" are ", " were ");
            }
            answer = answer.Replace(" be more", " have been more");
        }
        return answer;
    }
}
