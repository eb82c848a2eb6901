using UnityEngine;

public class FxPulsatorAds : MonoBehaviour
{
    private float alpha;
    public float timeAccelerator = 6f; // 6 stands for radiants/seconds, aka hz, aka fps
    public float scaleParamA = 0.02f;

	public static float rateSeconds = 10;

	public float time = rateSeconds;

	public bool correctFrame = true;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;

        // Alternates banner states: hidden for 3 s, then shown for 60 s. The first hide happens
        // after rateSeconds.
        if (time <= 0)
        {
			if (correctFrame)
			{
				time = 3;
				correctFrame = false;
                AdmobAd.Instance().RefreshBannerAd();
                AdmobAd.Instance().HideBannerAd();
			}
			else
			{
				time = 60;
				correctFrame = true;
                AdmobAd.Instance().RefreshBannerAd();
                AdmobAd.Instance().ShowBannerAd();
			}
        }
    }
}
