/*
 * Shows the loading screen for the level stored in the static targetLevel. It picks that level's
 * challenge text and its single icon from 1-based arrays, then loads build index targetLevel after
 * 2 s. The slider fills at 0.5 per second, so a slider starting at 0 is full when the load starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class LoadingCanvas : MonoBehaviour
{
    public static int targetLevel;
    public GameObject[] icons;
    public string[] strings;
    public Text challengeText;
    public Slider progressSlider;

    void Awake()
    {
        // targetLevel is set by Menu.SelectLevel or GameManager.NextLevel; level n uses array
        // entry n-1.
        challengeText.text = strings[targetLevel-1];
        Invoke("LoadScene", 2);
        for(int i=0; i<icons.Length;i++)
        {
            icons[i].SetActive(false);
        }
        icons[targetLevel - 1].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        progressSlider.value += Time.deltaTime*0.5f; 
    }

    void LoadScene()
    {
        SceneManager.LoadScene(targetLevel);
    }



}
