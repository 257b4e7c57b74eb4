/*
 * Acts as the player-side UI root. Awake publishes the component through the static instance.
 * Properties fetch panel components from direct children found by exact name and cache them on
 * first access. On enable, bs is shown when the saved flag is 1. On Android, Escape or Home quits
 * the application.
 */
using UnityEngine;

public class UIStatePlayer : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is only valid after this object has awoken; if several copies exist, the
    /// last one to wake wins.
    /// </summary>
    public static UIStatePlayer instance = null;
    public GameObject bs;

    private Transform myTrans;
    public Transform cachetrans
    {
        get
        {
            // Unity's null check also treats a destroyed object as null, so the transform is
            // fetched again in that case.
            if (myTrans == null)
            {
                myTrans = transform;
            }
            return myTrans;
        }
    }

    private HomePage homePage;
    public HomePage sHomePage
    {
        get
        {
            if (homePage == null)
            {
                // The lookup runs only while the cached field is null; each getter needs a direct
                // child with exactly this name that carries the component.
                homePage = cachetrans.FindChild("HomePage").GetComponent<HomePage>();
            }
            return homePage;
        }
    }

    private BookShelf bookShelf;
    public BookShelf sBookShelf
    {
        get
        {
            if (bookShelf == null)
            {
                bookShelf = cachetrans.FindChild("BookShelf").GetComponent<BookShelf>();
            }
            return bookShelf;
        }
    }

    private BookShelfScrollView bookShelfScrollView;
    public BookShelfScrollView sBookShelfScrollView
    {
        get
        {
            if (bookShelfScrollView == null)
            {
                bookShelfScrollView = cachetrans.FindChild("BookShelfScrollView").GetComponent<BookShelfScrollView>();
            }
            return bookShelfScrollView;
        }
    }

    private PromptBox promptBox;
    public PromptBox sPromptBox
    {
        get
        {
            if (promptBox == null)
            {
                promptBox = cachetrans.FindChild("PromptBox").GetComponent<PromptBox>();
            }
            return promptBox;
        }
    }

    private Help help;
    public Help sHelp
    {
        get
        {
            if (help == null)
            {
                help = cachetrans.FindChild("Help").GetComponent<Help>();
            }
            return help;
        }
    }

    private ExperienceDescription experienceDescription;
    public ExperienceDescription sExperienceDescription
    {
        get
        {
            if (experienceDescription == null)
            {
                experienceDescription = cachetrans.FindChild("ExperienceDescription").GetComponent<ExperienceDescription>();
            }
            return experienceDescription;
        }
    }

    void OnEnable()
    {
        // GetInt returns 0 for a missing key, so bs is shown only once "flag" has been saved as 1;
        // this method never hides bs.
        if (PlayerPrefs.GetInt("flag") == 1)
        {
            bs.SetActive(true);
        }
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // On Android the back button arrives as KeyCode.Escape, so pressing back exits the app.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Home))
        {
            Application.Quit();
        }
    }
}
