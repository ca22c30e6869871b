/*
 * Drives a paged tutorial in which two static counters pick the page: progress is the chapter and
 * click_count is the page within it. Each frame, Update shows the sprite and message for the
 * current page from two parallel jagged arrays and moves a pointing-finger image with iTween to
 * demonstrate the gesture. OnClick advances the counters, moving to the next chapter when a
 * chapter's messages run out, and loads MyPage once the last chapter is done. Start resets both
 * counters each time the scene opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayImage : MonoBehaviour {

	private GameObject TitleText;
	private GameObject MessageText;
	private GameObject ActionText;

	private GameObject TutorialImage;

	private GameObject FakenImage;

	private GameObject BackMyPage;

	private GameObject FingerImage;

	/// <summary>
	/// Public static, so other code can read or set the page. Start zeroes both counters, so a new
	/// visit always begins at the first page.
	/// </summary>
	public static int progress = 0;
	public static int click_count = 0;

	/// <summary>
	/// Each row must have as many entries as the matching message row, because message lengths
	/// decide when OnClick advances and Update reads both arrays with the same indices. All six
	/// rows currently match: 1, 5, 6, 5, 6 and 1.
	/// </summary>
	private string[][] play_image = {
		new string[]{ "PlayImage/発掘前"},
		new string[]{ "PlayImage/発掘前","PlayImage/発掘前","PlayImage/発掘","PlayImage/発掘後","PlayImage/発掘後反転"},
		new string[]{ "PlayImage/鑑定前","PlayImage/鑑定前","PlayImage/鑑定","PlayImage/鑑定後","PlayImage/鑑定後","PlayImage/鑑定後反転"},
		new string[]{ "PlayImage/埋蔵前","PlayImage/埋蔵中","PlayImage/埋蔵中2","PlayImage/埋蔵","PlayImage/埋蔵後"},
		new string[]{ "PlayImage/整地前","PlayImage/整地前","PlayImage/整地","PlayImage/整地後","PlayImage/整地後","PlayImage/整地後"},
		new string[]{ "PlayImage/発掘前"},
	};

	private string[][] message = {
		new string[]{ "ゲーム中の\n操作について\n説明するね"},
		new string[]{ "まずは『発掘』\n","欲しい宝石がある\n山から手前に\n","ドラッグすると\n『発掘』ができるよ\n","なるべく\n発掘コストが\n安い時がオススメかな","自分が『発掘』した\n宝石はスワイプすると\n反転するよ",},
		new string[]{ "次は『鑑定』\n","正体を知りたい\n相手の宝石を\n","2回タップすると\n『鑑定』ができるよ\n","ターゲット宝石の\n可能性がある時とか\n","『埋蔵』させたくない\n宝石にやると\n効果的かもね","『鑑定』された\n宝石もスワイプすると\n反転するよ",},
		new string[]{ "次は『埋蔵』\n","捨てたい自分の宝石を\n捨てたい山に","ドラッグすると\n『埋蔵』が\nできるよ","黒の宝石を『発掘』\nしちゃった時とか\n","山がなくなって\nしまいそうな時に\nすればいいよ"},
		new string[]{ "最後に『整地』\n","先頭の宝石を\n変えたい山を\n","2回タップしてみよう\n","『発掘』したい山がない時とか\n","他のアクションをしたくない時に\n","使うと便利だよね\n",},
		new string[]{ "あとは実際に\n遊んでみてね♪\n",},
	};

	void Start () {

		progress = 0;
		click_count = 0;

		TutorialImage = GameObject.Find("TutorialImage");
		FakenImage = GameObject.Find("FakenImage");

		MessageText = GameObject.Find("MessageText");

		FingerImage = GameObject.Find("FingerImage");
		
	}
	
	// Update is called once per frame
	void Update () {

		// Once the last chapter is finished, progress reaches 6, and this guard stops the arrays
		// from being read past their end. Everything below runs again on every frame for the
		// current page.
		if (progress <= 5)
		{
			TutorialImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(play_image[progress][click_count]);
			MessageText.GetComponent<Text>().text = message[progress][click_count];
			if(progress == 0)
			{
				FingerImage.SetActive(false);
			}

			if(progress == 1)
			{
				if(click_count == 0)
				{
					// A plain move brings the finger to its starting point. The next page repeats
					// the gesture with looptype loop so the motion keeps replaying.
					FingerImage.SetActive(true);
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", 210f,
						"y", 160f,
						"z", 0f,
						"time", 1f,
						"isLocal", true));
				}

				if (click_count == 1)
				{
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", -100f,
						"y", -400f,
						"z", 0f,
						"time", 1f,
						"isLocal", true,
						"looptype", iTween.LoopType.loop));
				}

				if(click_count == 2)
				{
					FingerImage.SetActive(false);
				}

				if (click_count == 3)
				{
					FingerImage.SetActive(true);
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", 0,
						"y", -420f,
						"z", 0f,
						"time", 1f,
						"isLocal", true));
				}

				if (click_count == 4)
				{
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", 100f,
						"y", -420f,
						"z", 0f,
						"time", 1f,
						"isLocal", true,
						"looptype", iTween.LoopType.loop));
				}
			}

			if (progress == 2)
			{
				if (click_count == 0)
				{
					FingerImage.SetActive(true);
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", -220f,
						"y", 430f,
						"z", 0f,
						"time", 1f,
						"isLocal", true));
				}

				if(click_count == 1)
				{
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", -220f,
						"y", 400f,
						"z", 0f,
						"time", 1f,
						"isLocal", true));
				}

				if(click_count == 2)
				{
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", -220f,
						"y", 430f,
						"z", 0f,
						"time", 1f,
						"isLocal", true,
					"looptype", iTween.LoopType.loop));
				}

				if(click_count == 3)
				{
					FingerImage.SetActive(true);
					
				}

				if(click_count == 4)
				{
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", -260f,
						"y", 440f,
						"z", 0f,
						"time", 1f,
						"isLocal", true));
				}

				if(click_count == 5)
				{
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", -180f,
						"y", 440f,
						"z", 0f,
						"time", 1f,
						"isLocal", true,
					"looptype", iTween.LoopType.loop));
				}
			}

			if (progress == 3)
			{
				if (click_count == 0)
				{
					FingerImage.SetActive(true);
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", -90f,
						"y", -430f,
						"z", 0f,
						"time", 1f,
						"isLocal", true));
				}

				if(click_count == 1)
				{
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", -170f,
						"y", 30f,
						"z", 0f,
						"time", 1f,
						"isLocal", true,
						"looptype", iTween.LoopType.loop));
				}

				// The finger stays visible on page 2 of this chapter and hides from page 3 on.
				if(click_count > 2)
				{
					FingerImage.SetActive(false);
				}
			}

			if(progress == 4)
			{
				if (click_count == 0)
				{
					FingerImage.SetActive(true);
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", -200f,
						"y", 150f,
						"z", 0f,
						"time", 1f,
						"isLocal", true));
				}

				if (click_count == 1)
				{
					iTween.MoveTo(FingerImage, iTween.Hash(
						"x", -200f,
						"y", 120f,
						"z", 0f,
						"time", 1f,
						"isLocal", true,
						"looptype", iTween.LoopType.loop));
				}

				if(click_count >= 2)
				{
					FingerImage.SetActive(false);
				}

				// On the last page of this chapter, FakenImage is shown in addition to the hidden
				// finger.
				if(click_count == 5)
				{
					FakenImage.SetActive(true);
				}
			}
		}
		
	}

	/// <summary>
	/// Example: chapter 1 has five messages. Clicks raise click_count to 1 through 4, and the fifth
	/// makes it 5, which is not below the length, so progress becomes 2 and click_count returns to
	/// 0. After the single page of chapter 5, progress becomes 6, and the next click loads MyPage.
	/// </summary>
	public void OnClick()
	{
		if(progress == 6)
		{
			SceneManager.LoadScene("MyPage");
			return;
		}

		click_count++;

		if(message[progress].Length <= click_count)
		{
			progress++;
			click_count = 0;
		}
	}

	/// <summary>
	/// Lets a button leave the tutorial at any page without stepping through the rest.
	/// </summary>
	public void GetMyPageButtonDown()
	{
		SceneManager.LoadScene("MyPage");
	}

}
