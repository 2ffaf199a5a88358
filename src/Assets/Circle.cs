using UnityEngine;
using System.Collections;

public class Circle : MonoBehaviour
{
    /// <summary>
    /// Text object on which SetupScore writes the collectable tally.
    /// </summary>
    GameObject score;
    private float tallyDelay;
    private float loadDelay;
    /// <summary>
    /// Index 0 is the circle sprite already in the scene; SetupCircles fills indices 1 to 3 with
    /// clones of it.
    /// </summary>
    GameObject[] theCircles = new GameObject[4];
    /// <summary>
    /// Set on the first skip input so that Update calls LoadLevel only once.
    /// </summary>
    private bool loadLevelFlag;
    //================
    void Start()
    {
        score = GameObject.Find("starScore");

        loadLevelFlag = false;
        tallyDelay = 2f;
        loadDelay = 8f;
        // When the stair is too long, a text message replaces the circle sprite and theCircles is
        // never filled.
        if (!Globe.stairTooLong)
        {
            SetupCircles();
        }
        else
        {
            GameObject.Find("longStairText").GetComponent<MeshRenderer>().enabled = true;
            GameObject.Find("circleSprite1").GetComponent<MeshRenderer>().enabled = false;
        }
        SetupScore();
        // The scene reloads "stairway1" on its own after 2 + 8 = 10 seconds, unless a key or axis
        // input in Update loads it sooner.
        StartCoroutine(LoadIt(tallyDelay + loadDelay, "stairway1"));

        LoadAnswers.PublicOneSoundVolume(0.02f, 0.01f, 0.2f, Globe.rainSound, false);

        if (Globe.musicOn)
        {
            ChangeMusic();
        }

        //shut off all door sounds when I'm on the stairs
        for (int i = 0; i < Globe.doorAmbienceList.Count; i++)
        {
            LoadAnswers.PublicOneSoundVolume(0f, -0.004f, 0f, Globe.doorAmbienceList[i], true);
        }
    }
    //==============
    private void ChangeMusic()
    {
        // Chapter 2 picks "musicRunthrough" and chapter 3 "musicTutorialRendition". Any other
        // chapter above 0 keeps "musicPractice". The resource name gets a "1" suffix, so chapter 2
        // loads "musicRunthrough1".
        if (Globe.chapter > 0 && !Globe.stairTooLong)
        {
            string song = "musicPractice";
            if (Globe.chapter == 2)
            {
                song = "musicRunthrough";
            }
            if (Globe.chapter == 3)
            {
                song = "musicTutorialRendition";
            }

            // The current track is faded out before Globe.music[0] is pointed at the new instance.
            LoadAnswers.PublicOneSoundVolume(0.02f, -0.0025f, 0f, Globe.music[0], true);
            Globe.music[0] = (GameObject)Instantiate(Resources.Load(song + "1"));
            Globe.music[0].GetComponent<AudioSource>().Play();
        }
    }
    //==============
    void SetupCircles()
    {
        theCircles[0] = GameObject.Find("circleSprite1");
        for (int i = 0; i < 4; i++)
        {
            Color myColor = new Color(1f, 1f, 1f, 0f);
            if (i > 0)
            {
                // Each clone sits 0.1 further forward in z, so i = 3 lands at -0.3, and it plays
                // the animation "circle" plus its index.
                theCircles[i] = Instantiate(theCircles[0], theCircles[0].transform.position + new Vector3(0, 0, -0.1f * i), theCircles[0].transform.rotation) as GameObject;
                tk2dAnimatedSprite anim = theCircles[i].GetComponent<tk2dAnimatedSprite>();
                anim.Play("circle" + i);
            }
            // Only the circle at index chapter - 1 is opaque and the rest start transparent. For
            // example, chapter 2 shows theCircles[1].
            int uCount = (int)Mathf.Floor(Globe.chapter);
            if (i == uCount - 1)
            {
                myColor = new Color(1f, 1f, 1f, 1f);
            }
            theCircles[i].transform.GetComponent<tk2dAnimatedSprite>().color = myColor;
        }

        // The new chapter's circle fades in only after a reset or on cycle 0, with no wait when
        // quickBeginning is set.
        if (Globe.resetFlag || Globe.cycle == 0)
        {
            float delay = 1f;
            if (Globe.quickBeginning)
            {
                delay = 0f;
            }
            StartCoroutine(NewChapterFade(delay));
        }
    }
    //========Fade it in after a moment
    IEnumerator NewChapterFade(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The circle at index chapter, one past the opaque one, fades up. In chapter 3, circle
        // index 2 also fades down.
        theCircles[(int)Mathf.Floor(Globe.chapter)].AddComponent<FadeUp>();
        theCircles[(int)Mathf.Floor(Globe.chapter)].GetComponent<FadeUp>().InitIt(0.01f, 0, 0, 0.5f, 1f);
        if (Globe.chapter == 3)
        {
            theCircles[2].AddComponent<FadeDown>();
            theCircles[2].GetComponent<FadeDown>().InitIt(0.012f, 0, 0, 0.5f);
        }
    }
    //=================
    void SetupScore()
    {
        tk2dTextMesh tm = score.GetComponent<tk2dTextMesh>();
        // Produces text such as "3/5 door collectables until the next set."
        string myString = Globe.collectStars.ToString() + "/" + Globe.collectStarsThreshold.ToString() + " door collectables until the next set.";
        tm.text = myString;
        tm.Commit();
    }
    //====================================
    void Update()
    {
        if (Time.timeSinceLevelLoad > 0.5f && !loadLevelFlag)
        {
            // The raw axis is cast to int before Abs, so only a whole-unit axis value counts as
            // input.
            if (Input.anyKeyDown || Mathf.Abs((int)Input.GetAxisRaw("UpAndDown")) > 0 || Mathf.Abs((int)Input.GetAxisRaw("Horizontal")) > 0)
            {
                loadLevelFlag = true;
                Application.LoadLevel("stairway1");
            }
        }
    }
    //=================
    IEnumerator LoadIt(float waitTime, string theLevel)
    {
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevel(theLevel);
    }
}
