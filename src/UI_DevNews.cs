/*
 * Main-menu news panel that slides news headers in a carousel and opens the full story for the
 * centred one. Awake writes each item's localized header. Carousel steps the first three items
 * left by 700 units every waitTime seconds, wrapping any item past -600 back to 1400 before its
 * move. OpenNewsItem picks the item within 10 units of x = 0 and does nothing while the Animating
 * flag is raised.
 */
using System.Collections;
using Prime31.ZestKit;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_DevNews : UI_Panel, IRecordInstance
{
    public static UI_DevNews instance;
    public NewsItem[] newsItems;

    public void RecordInstance()
    {
        instance = this;
    }

    public override float fontSizeScale { get { return 1.3f; } }

    public float waitTime = 3;
    public float transSpeed = 0.3f;
    /// <summary>
    /// Only the first three newsItems move, so at least three are needed.
    /// </summary>
    const int numberOfItemsInCarousel = 3;
    public EaseType ease;
    bool somethingMoving;

    void Awake()
    {
        for (int i = 0; i < newsItems.Length; i++)
        {
            newsItems[i].carouselRt.Find("header").GetComponent<TMP_Text>().text = newsItems[i].GetHeader();
        }
    }

    IEnumerator Carousel()
    {
        // Waits five real seconds first; the loop stops after 1000 cycles.
        yield return new WaitForSecondsRealtime(5f);
        int cycles = 0;
        while (cycles < 1000)
        {
            for (int i = 0; i < numberOfItemsInCarousel; i++)
            {
                StartCoroutine(Animating());
                Move(i);
            }
            yield return new WaitForSecondsRealtime(waitTime);
            cycles++;
        }
    }

    IEnumerator Animating()
    {
        somethingMoving = true;
        yield return new WaitForSecondsRealtime(transSpeed);
        somethingMoving = false;
    }

    void Move(int index)
    {
        RectTransform rt = newsItems[index].carouselRt;
        Vector2 a = rt.anchoredPosition;
        // With items at 0, 700 and 1400, a step moves them to -700, 0 and 700. On the next step,
        // -700 wraps to 1400 and slides to 700.
        if (a.x < -600)
            a.x = 1400;
        rt.anchoredPosition = a;
        rt.ZKanchoredPositionTo(a + new Vector2(-700, 0), transSpeed).setEaseType(ease).start();
    }

    public void Play()
    {
        BeginClose();
        NewMMController.MainMenuPanelsB();
    }

    public void OpenNewsItem()
    {
        if (somethingMoving)
            return;

        int chosenIndex = -1;
        for (int i = 0; i < newsItems.Length; i++)
        {
            RectTransform rt = newsItems[i].carouselRt;
            // Any item within 10 units of centre counts; if several match, the last one wins.
            if (rt.anchoredPosition.x < 10 && rt.anchoredPosition.x > -10)
            {
                chosenIndex = i;
            }
        }
        if (chosenIndex == -1)
            return;

        ManagerSingleton<UIManager>.I().GetPanel<UI_NewDevNews_NewsItem>(null, 0).Init(newsItems[chosenIndex].prefabForNewsItem);
    }

    [System.Serializable]
    public class NewsItem
    {
        public string name;
        public string header;
        public RectTransform carouselRt;
        public GameObject prefabForNewsItem;

        public string GetHeader()
        {
            // The key is "UI_DevNews/newsItemHeader_" plus name, with header as the default text.
            return TextObject.Create("UI_DevNews/newsItemHeader_" + name, header).ToString();
        }
    }
}
