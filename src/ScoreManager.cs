/*
 * Holds the score, counts the pots tagged Pot at start, and writes the score and pot tally to the
 * on-screen and end-of-level text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
    public int score; 
    int numPots;
    int numPotsBroken;
    public Text scoreText;
    public GameObject levelEndMenu;
    public Text potEndText, scoreEndText;
    AudioSource levelEndSound;

    // Use this for initialization
    void Start()
    {
        numPots = GameObject.FindGameObjectsWithTag("Pot").Length;
        numPotsBroken = 0;
        levelEndSound = levelEndMenu.GetComponent<AudioSource>();
        score = 0;
        UpdateUI();
    }

    public void UpdateUI()
    {
        scoreText.text = score.ToString();
        // Broken pots are derived from the score: with Winnie's 1000 and 100 per pot, a score of
        // 1300 gives 3.
        numPotsBroken = (score - 1000) / 100;
        potEndText.text = numPotsBroken + "/" + numPots;
        scoreEndText.text = score.ToString();
    }

    public void EndLevel()
    {
        levelEndMenu.SetActive(true);
        levelEndSound.PlayDelayed(0.2f);
    }
}
