/*
 * Shows a privacy policy and terms of use prompt on first launch, until a PlayerPrefs flag is set
 * on accept. The policy and terms buttons hide the prompt and open a web view at the matching
 * anchor. The view's back callback destroys the view and shows the prompt again. The static
 * onScreen flag tells other code whether the prompt is up.
 */
using UnityEngine;

public class PPToUPrompt : MonoBehaviour
{
    private Animator animator;

    public GameObject webViewPrefab;
    public URL url;

    public static bool onScreen = true;

    void Start()
    {
        animator = GetComponent<Animator>();
        if (PlayerPrefs.GetInt("pp_tou_first_launch_status", 0) == 0)
        {
            Enter();
            onScreen = true;
        }
        else
        {
            onScreen = false;
            DestroySelf();
        }
    }

    void Enter()
    {
        animator.Play("pptou_in");
    }

    void BackFromView(GameObject otherView)
    {
        Destroy(otherView);
        Enter();
    }

    public void OnPPButton()
    {
        GameObject webViewGameObject = Instantiate(webViewPrefab);
        WebView browser = webViewGameObject.GetComponent<WebView>();
        browser.onBack = BackFromView;
        browser.LoadCacheAndShow(url.privacyAndTermsOfUse, url.privacyPolicyAnchor);
        animator.Play("pptou_out");
    }

    public void OnToUButton()
    {
        GameObject webViewGameObject = Instantiate(webViewPrefab);
        WebView browser = webViewGameObject.GetComponent<WebView>();
        browser.onBack = BackFromView;
        browser.LoadCacheAndShow(url.privacyAndTermsOfUse, url.termsOfUseAnchor);
        animator.Play("pptou_out");
    }

    public void OnAcceptButton()
    {
        animator.Play("pptou_out");
        PlayerPrefs.SetInt("pp_tou_first_launch_status", 1);
        onScreen = false;
        // The object is destroyed 1.5 seconds after pptou_out starts.
        Invoke("DestroySelf", 1.5f);
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }
}
