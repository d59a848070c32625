/*
 * Picks a random background and fades it out: SetBG loads the image and restarts the timer, and
 * each RemoveBG call lowers alpha with the time left.
 */
using UnityEngine;

public class BGChanger : MonoBehaviour {
    public int r;

    private float FadeTime = 2f;
    private float alpha;
    private float FadeMax;
    private Color MyColor;

    public void SetBG()
    {
        if (PlayerPrefs.GetInt("fb") == 1)
        {
            // The upper bound is exclusive: 1..5 when the fb pref is 1, otherwise 1..2.
            r = Random.Range(1, 6);
        }
        else
        {
            r = Random.Range(1, 3);
        }
        guiTexture.texture = Resources.Load("BG/" + r) as Texture;
        FadeTime = 1.3f;
        FadeMax = FadeTime;
    }
    public void RemoveBG()
    {
        MyColor = guiTexture.color;
        if (FadeTime <= 0f)
        {
            MyColor.a = 0f;
        }
        else
        {
            // Alpha is the fraction of the fade left, clamped to 0..1; with 0.65 s of 1.3 left it
            // is 0.5.
            alpha = Mathf.InverseLerp(0f, 1f, FadeTime / FadeMax);
            MyColor.a = alpha;
        }
        guiTexture.color = MyColor;
        FadeTime -= Time.deltaTime;
    }
}
