/*
 * Animates a single footprint. SetTimeInfo stores its lifetime, optionally tints the renderer's
 * _MainColor from a colour code, and starts a coroutine that fades the print in, holds it, fades
 * it out and destroys the object. The fades are iTween value tweens whose updates write only the
 * alpha of _MainColor, so the tint is kept.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Tool;

public class PetFootPrint : MonoBehaviour
{
    private float time;

    /// <summary>
    /// 脚印属性
    /// sumTime:存在时间
    /// </summary>
    public void SetTimeInfo(float sumTime, int color)
    {
        time = sumTime;
        // Codes 1 to 9 are cast to PetBlessingType, and a code in that range without a matching
        // case falls back to opaque white. Codes outside the range leave the material colour
        // unchanged. Each tint has alpha 0, so the print starts hidden.
        if (color >= 1 && color <= 9)
        {
            Color col = Color.white;
            PetBlessingType petColor = (PetBlessingType)color;
            switch (petColor)
            {
                case PetBlessingType.LANSE:
                    col = new Color(35.0f / 255.0f, 97.0f / 255.0f, 209.0f / 255.0f, 0.0f);
                    break;
                case PetBlessingType.LVSE:
                    col = new Color(36.0f / 255.0f, 151.0f / 255.0f, 46.0f / 255.0f, 0f);
                    break;
                case PetBlessingType.QINGSE:
                    col = new Color(35.0f / 255.0f, 169.0f / 255.0f, 159.0f / 255.0f, 0f);
                    break;
                case PetBlessingType.CHENGSE:
                    col = new Color(207.0f / 255.0f, 115.0f / 255.0f, 32.0f / 255.0f, 0f);
                    break;
                case PetBlessingType.HONGSE:
                    col = new Color(189.0f / 255.0f, 42.0f / 255.0f, 45.0f / 255.0f, 0f);
                    break;
                case PetBlessingType.ZISE:
                    col = new Color(126.0f / 255.0f, 34.0f / 255.0f, 182.0f / 255.0f, 0f);
                    break;
                case PetBlessingType.YINSE:
                    col = new Color(224.0f / 255.0f, 214.0f / 255.0f, 223.0f / 255.0f, 0f);
                    break;
                case PetBlessingType.JINSE:
                    col = new Color(228.0f / 255.0f, 198.0f / 255.0f, 30.0f / 255.0f, 0f);
                    break;
                case PetBlessingType.FENSE:
                    col = new Color(231.0f / 255.0f, 136.0f / 255.0f, 131.0f / 255.0f, 0f);
                    break;
            }

            GetComponent<Renderer>().material.SetColor("_MainColor", col);
        }

        StartCoroutine(ShowPrint());
    }

    /// <summary>
    /// 播放脚印
    /// </summary>
    private IEnumerator ShowPrint()
    {
        // Example with time 6: the fade-in lasts 1 to 2 s and the fade-out 1 to 1.2 s. With hide
        // 0.2 the fade-out starts at 4.8 s and ends at 6 s, and the object is destroyed at 6.1 s.
        // show is at most a third and 1 - hide at least 0.8, so the fade-in always ends before the
        // fade-out begins.
        float show = UnityEngine.Random.Range(1.0f / 6.0f, 1.0f / 3.0f);
        float hide = UnityEngine.Random.Range(1.0f / 6.0f, 1.0f / 5.0f);
        float alpha = UnityEngine.Random.Range(0.6f, 1f);

        //显示脚印
        SetPrintAlpha(0.0f, alpha, show * time);

        //等待时间
        yield return new WaitForSeconds(time * (1f - hide));

        //关闭脚印
        SetPrintAlpha(alpha, 0f, hide * time);

        //等shader消失后再Destroy gameObject
        yield return new WaitForSeconds(time * hide + 0.1f);
        UnityTools.Destroy(gameObject);
    }
    /// <summary>
    /// value to alpha
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="dur"></param>
    private void SetPrintAlpha(float from, float to, float dur)
    {
        Hashtable args = new Hashtable();
        args.Add("time", dur);
        args.Add("from", from);
        args.Add("to", to);
        args.Add("easetype", iTween.EaseType.linear);
        // iTween calls the update method by name on onupdatetarget, so renaming OnTweenUpdate
        // stops the fade without any error.
        args.Add("onupdate", "OnTweenUpdate");
        args.Add("onupdatetarget", gameObject);

        iTween.ValueTo(gameObject, args);
    }

    /// <summary>
    /// tween update 调用
    /// </summary>
    /// <param name="f"></param>
    private void OnTweenUpdate(float f)
    {
        Color col = GetComponent<Renderer>().material.GetColor("_MainColor");
        col.a = f;
        GetComponent<Renderer>().material.SetColor("_MainColor", col);
    }
}
