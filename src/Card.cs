/*
 * Drives one card object: its face texture, per-colour candidate flags, and four action handlers
 * (Dig, Appraisal, SoilPreparation, BuriedProperty) that each show a sprite on the shared
 * Canvas/Panel/Image and play one of the object's AudioSources, some also flipping or resetting
 * the card through iTween. Start must run before any handler, because it fills the sound fields
 * from the object's AudioSource components. Each frame Update expires the selection flag and,
 * while status is 0, forces the back or unconfirmed texture.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    public Texture unconfirmed;
    public Texture open;
    public Texture close;

    public int index;
    public float x;
    public float y;
    public float z;

    public int status;
    public int yama_index1;
    public int yama_index2;
    public int card_index;
    public int open_color;
    public bool isRed;
    public bool isBlue;
    public bool isYellow;
    public bool isGreen;
    public bool isWhite;
    public string open_image_path;
    public string close_image_path;
    public bool IsSelect;
    public bool IsAppraisal;  // 鑑定
    AudioSource sound01;
    AudioSource sound02;
    AudioSource sound03;  // 整地
    AudioSource sound04;  // 埋蔵
    public bool IsTop;

    /// <summary>
    /// span is the selection timeout in seconds, and delta accumulates frame time against it while
    /// IsSelect is set.
    /// </summary>
    float vector = 1.0f;
    float span = 1.0f;
    float delta;
    public Vector3 cardPos;  // 自身のカードの座標
    // Use this for initialization
    void Start()
    {
        // The card begins showing the close texture until Update or a handler changes it.
        GetComponent<Renderer>().material.mainTexture = close;  // 画像関係

        // Needs at least four AudioSource components on this object, or indexing throws
        // IndexOutOfRangeException; their component order decides which sound each handler plays.
        AudioSource[] sources = GetComponents<AudioSource>();
        sound01 = sources[0];
        sound02 = sources[1];
        sound03 = sources[2];
        sound04 = sources[3];
    }
    // Update is called once per frame
    void Update()
    {
        // IsSelect expires on its own: delta grows by each frame's time until it passes span, so
        // at 60 fps about 61 frames after selection the flag clears and the timer restarts from
        // zero.
        if (IsSelect)
        {
            delta += Time.deltaTime;
            if (delta > span)
            {
                IsSelect = false;
                delta = 0.0f;
            }
        }

        // While status is 0 the texture is rewritten every frame, which overrides any texture a
        // coroutine sets on such a card; IsTop picks close over unconfirmed.
        if (status == 0)
        {
            if (IsTop) GetComponent<Renderer>().material.mainTexture = close;  // カードが裏面になる時,表面になる時は、これで良い
            else GetComponent<Renderer>().material.mainTexture = unconfirmed;  // 埋蔵終了時にカードが裏面になる時
        }
    }

    public void Dig()
    {
        // Narrows the colour flags to open_color before the dig image and sound are shown.
        PossibilityDelete();

        GameObject obj = GameObject.Find("Canvas/Panel/Image");  // 発掘画像処理
        obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("発掘");
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
        obj.SetActive(true);

        sound01.PlayOneShot(sound01.clip);  // 発掘音再生
    }

    public void Appraisal()
    {
        PossibilityDelete();

        GameObject obj = GameObject.Find("Canvas/Panel/Image");  // 鑑定画像処理
        obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("鑑定");
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
        obj.SetActive(true);

        sound02.PlayOneShot(sound02.clip);  // 鑑定音再生

        // Setting IsAppraisal makes later ChangeCard calls use CloseChange instead of OpenChange
        // for this card.
        IsAppraisal = true;  // 鑑定フラグをtrueにしてカードめくる
        StartCoroutine("OpenCard");  // 画像をめくる
    }

    public void SoilPreparation()  // 整地
    {
        GameObject obj = GameObject.Find("Canvas/Panel/Image");  // 整地画像処理
        obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("整地");
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
        obj.SetActive(true);

        sound03.PlayOneShot(sound03.clip);  // 整地音再生
    }

    public void BuriedProperty()  // 埋蔵
    {
        GameObject obj = GameObject.Find("Canvas/Panel/Image");  // 埋蔵画像処理
        obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("埋蔵");
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
        obj.SetActive(true);

        sound04.PlayOneShot(sound04.clip);  // 埋蔵音再生

        // Status 0 with IsTop true makes Update keep the close texture, and the card is rotated
        // back to x 0 and rescaled.
        status = 0;  // 非選択状態へ
        IsTop = true;  // 裏面に一時的にしておく

        iTween.RotateTo(this.gameObject, iTween.Hash("x", 0f));
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.5, "z", 1.8));  // 画像が大きいので小さくする
    }

    public void ChangeCard()
    {
        // A status 1 card that is not appraised shows its face for one second then returns to the
        // back; an appraised card shows its back for one second then returns to the face; any
        // other card is left unchanged.
        if (status == 1 && !IsAppraisal) StartCoroutine("OpenChange");
        else if (IsAppraisal) StartCoroutine("CloseChange");
    }

    IEnumerator OpenCard()
    {
        // The local z rotation to -180 runs over 2 seconds, while the texture is swapped after
        // only 0.5 seconds, partway through the turn.
        iTween.RotateTo(this.gameObject, iTween.Hash("z", -180, "islocal", true, "time", 2));
        yield return new WaitForSeconds(0.5f);  // 画像がめくれるまで待ってからマテリアルテクスチャを変える

        GetComponent<Renderer>().material.mainTexture = open;

    }

    IEnumerator OpenChange()
    {
        GetComponent<Renderer>().material.mainTexture = open;  // 表にする
        yield return new WaitForSeconds(1.0f);  // カード画像むいて表になるまで
        GetComponent<Renderer>().material.mainTexture = close;  // 裏にする
    }

    IEnumerator CloseChange()
    {
        GetComponent<Renderer>().material.mainTexture = close;  // 裏にする
        yield return new WaitForSeconds(1.0f);  // カード画像むいて裏になるまで
        GetComponent<Renderer>().material.mainTexture = open;  // 表にする
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// open_color 1 to 5 leaves only the matching flag true (3 keeps only isYellow), 0 clears all
    /// five, and any other value leaves the flags as they were.
    /// </summary>
    void PossibilityDelete()  // 該当色以外は範囲が無いのでfalseにする
    {
        switch (open_color)
        {
            case 0:
                isRed = false;
                isBlue = false;
                isYellow = false;
                isGreen = false;
                isWhite = false;
                break;
            case 1:
                isRed = true;
                isBlue = false;
                isYellow = false;
                isGreen = false;
                isWhite = false;
                break;
            case 2:
                isRed = false;
                isBlue = true;
                isYellow = false;
                isGreen = false;
                isWhite = false;
                break;
            case 3:
                isRed = false;
                isBlue = false;
                isYellow = true;
                isGreen = false;
                isWhite = false;
                break;
            case 4:
                isRed = false;
                isBlue = false;
                isYellow = false;
                isGreen = true;
                isWhite = false;
                break;
            case 5:
                isRed = false;
                isBlue = false;
                isYellow = false;
                isGreen = false;
                isWhite = true;
                break;
            default:
                break;
        }
    }
}
