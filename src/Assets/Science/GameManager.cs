/*
 * Runs the sequence of UI screens for a noise-measurement exercise, keeps a score from button
 * clicks, and on exit appends the participant's name, number and score to a text file. Button
 * handlers wired from the UI add points, hide or show panels, and set running flags. Update then
 * advances each flagged timer every frame and swaps panels when it expires. PlayerManager opens
 * BG1 and BGA to BGD through the static instance, and a screen chain can end in BG4, then BG5 with
 * a random reading, then BG6 with the score once the D confirmation has been given.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component has started; other scripts reach
    /// the panels through it.
    /// </summary>
    public static GameManager _instance;
    private string Name;
    private string StudentNumber;
    private int Score;
    private bool timer1Running;
    private bool timerARunning;
    private bool timerBRunning;
    private bool timerCRunning;
    private bool timerDRunning;
    private bool timer2Running;
    /// <summary>
    /// Set only by BGDYesBtn; it decides whether the expiry of BG5's timer also reveals the final
    /// score screen BG6.
    /// </summary>
    private bool showBG6;
    public Text NameText;
    public Text BD5Text;
    public Text BD6Text;
    public Text StudentNumberText;
    /// <summary>
    /// Unlike the other timers, which count down from 2 seconds and are put back to 2 when they
    /// fire, timer1 counts up from zero.
    /// </summary>
    public float timer1 = 0;
    public float timer2 = 2f;
    public float timerA = 2f;
    public float timerB = 2f;
    public float timerC = 2f;
    public float timerD = 2f;
    public GameObject StartPanel;
    public GameObject BG1;
    public GameObject BG1Panel;
    public GameObject BG11;
    public GameObject BG22;
    public GameObject BG2;
    public GameObject BG3;
    public GameObject BG4;
    public GameObject BG5;
    public GameObject BG6;
    public GameObject BGA;
    public GameObject BGB;
    public GameObject BGC;
    public GameObject BGD;
    public GameObject BGAPanel;
    public GameObject BGBPanel;
    public GameObject BGCPanel;
    public GameObject BGDPanel;
    private string scoreFilePath = "/home/experiment_platform/score.txt";
    void Start()
    {
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer2Running)
        {
            // Counts down while the measurement result on BG5 is shown; at 60 frames per second, 2
            // seconds is about 120 frames.
            timer2 -= Time.deltaTime;
            if (timer2 <= 0)
            {
                BG5.SetActive(false);
                timer2 = 2f;
                timer2Running = false;
                if (showBG6)
                {
                    BG6.SetActive(true);
                    BD6Text.text = "得分：" + Score;
                    timer2 = 2f;
                }
            }
        }
        if (timer1Running)
        {
            timer1 += Time.deltaTime;
            // Two thresholds on one timer: at 3 seconds BG11 is swapped for BG22, and at 6 seconds
            // the whole BG1 gives way to BG2. For example, at 4.5 seconds only the first swap has
            // happened.
            if (timer1 >= 3)
            {
                BG11.SetActive(false);
                BG22.SetActive(true);
                if (timer1 >= 6)
                {
                    BG1.SetActive(false);
                    BG2.SetActive(true);
                    timer1Running = false;
                }
            }
        }
        if (timerARunning)
        {
            timerA -= Time.deltaTime;
            if (timerA <= 0)
            {
                // The four lettered blocks share this shape: bring back the confirm panel hidden
                // by its Yes button, close the lettered screen, and show the shared choice screen
                // BG4.
                BGAPanel.SetActive(true);
                BGA.SetActive(false);
                BG4.SetActive(true);
                timerA = 2f;
                timerARunning = false;
            }
        }
        if (timerBRunning)
        {
            timerB -= Time.deltaTime;
            if (timerB <= 0)
            {
                BGBPanel.SetActive(true);
                BGB.SetActive(false);
                BG4.SetActive(true);
                timerB = 2f;
                timerBRunning = false;
            }
        }
        if (timerCRunning)
        {
            timerC -= Time.deltaTime;
            if (timerC <= 0)
            {
                BGCPanel.SetActive(true);
                BGC.SetActive(false);
                BG4.SetActive(true);
                timerC = 2f;
                timerCRunning = false;
            }
        }
        if (timerDRunning)
        {
            timerD -= Time.deltaTime;
            if (timerD <= 0)
            {
                BGDPanel.SetActive(true);
                BGD.SetActive(false);
                BG4.SetActive(true);
                timerD = 2f;
                timerDRunning = false;
            }
        }
    }

    public void StartBtn()
    {
        Name = NameText.text;
        StudentNumber = StudentNumberText.text;
        StartPanel.SetActive(false);
    }

    public void BG1YesBtn()
    {
        // Every Yes button adds 10 points, so the score depends on how many screens were
        // confirmed.
        Score += 10;
        timer1Running = true;
        BG1Panel.SetActive(false);
    }

    public void BG2YesBtn()
    {
        Score += 10;
        BG2.SetActive(false);
        BG3.SetActive(true);
    }

    public void BGAYesBtn()
    {
        Score += 10;
        timerARunning = true;
        BGAPanel.SetActive(false);
    }

    public void BGBYesBtn()
    {
        Score += 10;
        timerBRunning = true;
        BGBPanel.SetActive(false);
    }

    public void BGCYesBtn()
    {
        Score += 10;
        timerCRunning = true;
        BGCPanel.SetActive(false);
    }

    public void BGDYesBtn()
    {
        Score += 10;
        showBG6 = true;
        timerDRunning = true;
        BGDPanel.SetActive(false);
    }
    
    public void RightBtn()
    {
        Score += 10;
        BG4.SetActive(false);
        BG5.SetActive(true);
        timer2Running = true;
        // The float overload of Random.Range includes both ends, so correct answers show 50 to 80
        // dB. Format "f1" keeps one decimal, for example 63.27 becomes "63.3".
        float leq = UnityEngine.Random.Range(50f, 80f);
        BD5Text.text = "测量结果：leq =" + leq.ToString("f1")+"dB";
    }

    public void RightBtn2()
    {
        // Partial credit: 5 points instead of 10, with the same display and timer as RightBtn.
        Score += 5;
        BG4.SetActive(false);
        BG5.SetActive(true);
        timer2Running = true;
        float leq = UnityEngine.Random.Range(50f, 80f);
        BD5Text.text = "测量结果：leq =" + leq.ToString("f1") + "dB";
    }

    public void WrongBtn()
    {
        BG4.SetActive(false);
        BG5.SetActive(true);
        timer2Running = true;
        // No points, and the upper bound is 90, so readings above 80 appear only after this
        // choice.
        float leq = UnityEngine.Random.Range(50f, 90f);
        BD5Text.text = "测量结果：leq =" + leq.ToString("f1") + "dB";
    }

    /// <summary>
    /// Hides the exercise screens without touching the score, the flags or any timer.
    /// </summary>
    public void BGNoBtn()
    {
        BG1.SetActive(false);
        BG2.SetActive(false);
        BG3.SetActive(false);
        BGA.SetActive(false);
        BGB.SetActive(false);
        BGC.SetActive(false);
        BGD.SetActive(false);
    }

    public void BGNo1Btn()
    {
        BG1.SetActive(false);
        BG2.SetActive(true);
    }

    public void EndGame()
    {
        string text = "姓名：" + Name + "     学号：" + StudentNumber + "     分数：" + Score;
        // FileMode.Append creates the file if needed and writes after any earlier lines, so each
        // call adds one line.
        FileStream fileStream = new FileStream(scoreFilePath, FileMode.Append);
        StreamWriter streamWriter = new StreamWriter(fileStream);
        streamWriter.WriteLine(text);
        // Closing the writer flushes it and closes the stream before the application quits.
        streamWriter.Close();
        Application.Quit();
    }
}
