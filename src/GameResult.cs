/*
 * Runs the end-of-match result screen. Start reads the finished match from GameMaster's static
 * fields and shows both sides' names, portraits, target-colour sprites, face-down cards and money.
 * On the first Update it launches the GetResult coroutine. That coroutine flips the enemy's cards
 * and then the player's cards one at a time, adjusting money per card and paying colour bonuses.
 * It then picks the winner through a chain of tie-breaks, records totals in PlayerPrefs and
 * returns to the MyPage scene. Money changes go through AddMoney, which updates the local totals
 * and their on-screen text together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameResult : MonoBehaviour {

	/// <summary>
	/// Set at the end of Start and cleared by the first Update, so GetResult starts exactly once
	/// and only after Start has found every object it uses.
	/// </summary>
	private bool IsOne;

	private GameObject PlayerTarget;
	private GameObject EnemyTarget;

	private GameObject PlayerNameText;
	private GameObject EnemyNameText;

	private GameObject PlayerImage;
	private GameObject EnemyImage;

	private GameObject PlayerMoneyText;
	private GameObject EnemyMoneyText;

	private GameObject AddMoneyText;

	private int player_money;
	private int enemy_money;

	private GameObject ResultImage;

	private AudioSource sound01;
	private AudioSource sound02;
	private AudioSource sound03;
	private AudioSource sound04;

	/// <summary>
	/// Eight slots per side. The card loops index these arrays by a running count, so each result
	/// list may hold at most eight cards.
	/// </summary>
	private GameObject[] PlayerCard = new GameObject[8];
	private GameObject[] EnemyCard = new GameObject[8];

	/// <summary>
	/// Sprite names indexed by a target colour, so GameMaster.player_color and enemy_color must be
	/// 0 to 5.
	/// </summary>
	private string[] open_image_path = { "0", "1", "2", "3", "4", "5" };
	private string[][] close_image_path = {
		new string[] { "10", "20", "30", "40", "50", "00", "12", "13", "14", "23", "24", "34"},
		new string[] { "10", "12", "13", "14", "00"},
		new string[] { "20", "12", "23", "24", "00"},
		new string[] { "30", "13", "23", "34", "00"},
		new string[] { "40", "14", "24", "34", "00"},
		new string[] { "50", "12", "13", "14", "00", "23", "24", "34"},
	};

	private void Start()
	{
		PlayerNameText = GameObject.Find("PlayerNameText");
		EnemyNameText = GameObject.Find("EnemyNameText");

		PlayerNameText.GetComponent<Text>().text = GameMaster.player_name;
		EnemyNameText.GetComponent<Text>().text = GameMaster.enemy_name;

		PlayerImage = GameObject.Find("PlayerImage");
		EnemyImage = GameObject.Find("EnemyImage");

		PlayerImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameMaster.player_image);
		EnemyImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameMaster.enemy_image);

		ResultImage = GameObject.Find("Canvas/ResultImage");
		ResultImage.SetActive(false);

		// Needs at least four AudioSource components on this object, and their order sets their
		// roles: 01 plays on a win, 02 on a loss, 03 on gains and bonuses, 04 on the colour-0
		// penalty.
		AudioSource[] audioSources = GetComponents<AudioSource>();
		sound01 = audioSources[0];
		sound02 = audioSources[1];
		sound03 = audioSources[2];
		sound04 = audioSources[3];

		PlayerCard[0] = GameObject.Find("PlayerCard1");
		PlayerCard[1] = GameObject.Find("PlayerCard2");
		PlayerCard[2] = GameObject.Find("PlayerCard3");
		PlayerCard[3] = GameObject.Find("PlayerCard4");
		PlayerCard[4] = GameObject.Find("PlayerCard5");
		PlayerCard[5] = GameObject.Find("PlayerCard6");
		PlayerCard[6] = GameObject.Find("PlayerCard7");
		PlayerCard[7] = GameObject.Find("PlayerCard8");
		PlayerTarget = GameObject.Find("PlayerTarget");
		PlayerTarget.GetComponent<Image>().sprite = Resources.Load<Sprite>(open_image_path[GameMaster.player_color]);

		int count = 0;
		foreach (Card card in GameMaster.player_result)
		{
			// Cards are first shown with their face-down sprite. GetResult later swaps each one to
			// its open_image_path sprite.
			PlayerCard[count].GetComponent<Image>().sprite = Resources.Load<Sprite>(card.close_image_path);
			Debug.Log(count + ":" + card.open_color);
			count++;
		}

		EnemyCard[0] = GameObject.Find("EnemyCard1");
		EnemyCard[1] = GameObject.Find("EnemyCard2");
		EnemyCard[2] = GameObject.Find("EnemyCard3");
		EnemyCard[3] = GameObject.Find("EnemyCard4");
		EnemyCard[4] = GameObject.Find("EnemyCard5");
		EnemyCard[5] = GameObject.Find("EnemyCard6");
		EnemyCard[6] = GameObject.Find("EnemyCard7");
		EnemyCard[7] = GameObject.Find("EnemyCard8");
		EnemyTarget = GameObject.Find("EnemyTarget");

		EnemyTarget.GetComponent<Image>().sprite =
			Resources.Load<Sprite>(open_image_path[GameMaster.enemy_color]);

		count = 0;
		foreach (Card card in GameMaster.enemy_result)
		{
			EnemyCard[count].GetComponent<Image>().sprite = Resources.Load<Sprite>(card.close_image_path);
			count++;
		}

		PlayerMoneyText = GameObject.Find("PlayerMoneyText");
		EnemyMoneyText = GameObject.Find("EnemyMoneyText");

		PlayerMoneyText.GetComponent<Text>().text = GameMaster.player_money + "M";
		EnemyMoneyText.GetComponent<Text>().text = GameMaster.enemy_money + "M";

		// Working copies that AddMoney changes during the animation; the GameMaster values are not
		// written back here.
		player_money = GameMaster.player_money;
		enemy_money = GameMaster.enemy_money;

		AddMoneyText = GameObject.Find("AddMoneyText");
		AddMoneyText.GetComponent<Text>().text = string.Empty;

		IsOne = true;
	}

	// Update is called once per frame
	void Update () {

		// Runs every frame, but the flag is cleared first, so later frames do nothing.
		if(IsOne)
		{
			IsOne = false;
			StartCoroutine("GetResult");
		}
	}

	private IEnumerator GetResult()
	{
		// Gives the face-down layout three seconds on screen before the first card turns over.
		yield return new WaitForSeconds(3f);

		int count = 0;
		// Per-colour tally of the enemy's revealed cards, indexed by open_color, which must
		// therefore be 0 to 5.
		int[] color_count = new int[6];

		foreach (Card card in GameMaster.enemy_result)
		{
			EnemyCard[count].GetComponent<Image>().sprite =
				Resources.Load<Sprite>(card.open_image_path);

			count++;

			// A card matching the side's target colour earns 200, or 100 when the target is colour
			// 5. This test comes first, so a card that is both the target colour and colour 0
			// counts as a gain, not a penalty.
			if (card.open_color == GameMaster.enemy_color)
			{
				sound03.PlayOneShot(sound03.clip);
				// The amount is shown for one second, and only then is it added, so the total
				// changes as the label clears.
				AddMoneyText.GetComponent<Text>().text = (GameMaster.enemy_color != 5) ? "+ 200M" : "+ 100M";

				yield return new WaitForSeconds(1f);

				AddMoneyText.GetComponent<Text>().text = string.Empty;
				AddMoney((GameMaster.enemy_color != 5) ? 200 : 100, false);
			}
			else if (card.open_color == 0)
			{
				// Any other colour-0 card costs 200. Money has no lower bound, so a total can go
				// negative.
				sound04.PlayOneShot(sound04.clip);

				ResultImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("minus");
				ResultImage.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 300);

				AddMoneyText.GetComponent<Text>().text = "- 200M";
				// The label is tinted for the penalty and restored after the pause, so later "+"
				// messages appear in the normal colour.
				AddMoneyText.GetComponent<Text>().color = new Color(0.3254902f, 0.20784314f, 0.3882353f);

				yield return new WaitForSeconds(1f);

				AddMoneyText.GetComponent<Text>().text = string.Empty;
				AddMoneyText.GetComponent<Text>().color = new Color(0.9372549f, 0.45882353f, 0.4627451f);
				AddMoney(-200, false);
			}

			EnemyMoneyText.GetComponent<Text>().text = enemy_money + "M";

			// Counted after any payout, so this tally also feeds the bonus checks and the
			// tie-breaks below.
			color_count[card.open_color]++;

			yield return new WaitForSeconds(1f);
		}

		bool IsAllBonus = true;
		// Each colour, including 0, that reaches five cards pays 2000. With at most eight cards,
		// 5+3 is the most uneven split, so at most one colour can qualify per side.
		for (int h = 0; h < color_count.Length; h++)
		{
			if (color_count[h] >= 5)
			{
				ResultImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("COMPLETE_COLOR_BONUS");
				ResultImage.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
				ResultImage.SetActive(true);
				sound03.PlayOneShot(sound03.clip);

				AddMoneyText.GetComponent<Text>().text = "+ 2000M";

				yield return new WaitForSeconds(1f);
				ResultImage.SetActive(false);

				AddMoneyText.GetComponent<Text>().text = string.Empty;
				AddMoney(2000, false);

				yield return new WaitForSeconds(3f);
			}

			// The all-colour bonus needs every colour 1 to 5 at least once; colour 0 is ignored.
			// Counts {2,1,1,1,1,2} and {0,3,1,1,1,2} both qualify, but {1,2,2,2,1,0} does not.
			if (h != 0 && color_count[h] == 0)
			{
				IsAllBonus = false;
			}
		}

		if(IsAllBonus)
		{
			ResultImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("ALL_COLOR_BONUS");
			ResultImage.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
			ResultImage.SetActive(true);

			yield return new WaitForSeconds(1f);
			ResultImage.SetActive(false);

			sound03.PlayOneShot(sound03.clip);

			AddMoneyText.GetComponent<Text>().text = "+ 1000M";

			yield return new WaitForSeconds(1f);

			AddMoneyText.GetComponent<Text>().text = string.Empty;
			AddMoney(1000, false);

			yield return new WaitForSeconds(3f);
		}

		// The player's reveal repeats the enemy's rules, but passes true to AddMoney and also
		// bumps persistent bonus counters.
		count = 0;

		int[] my_color_count = new int[6];
		foreach (Card card in GameMaster.player_result)
		{
			PlayerCard[count].GetComponent<Image>().sprite =
				Resources.Load<Sprite>(card.open_image_path);

			count++;

			if (card.open_color == GameMaster.player_color)
			{
				sound03.PlayOneShot(sound03.clip);
				AddMoneyText.GetComponent<Text>().text = (GameMaster.player_color != 5) ? "+ 200M" : "+ 100M";

				yield return new WaitForSeconds(1f);

				AddMoneyText.GetComponent<Text>().text = string.Empty;
				AddMoney((GameMaster.player_color != 5) ? 200 : 100, true);
			}
			else if (card.open_color == 0)
			{
				sound04.PlayOneShot(sound04.clip);

				AddMoneyText.GetComponent<Text>().text = "- 200M";
				AddMoneyText.GetComponent<Text>().color = new Color(0.3254902f, 0.20784314f, 0.3882353f);

				yield return new WaitForSeconds(1f);

				AddMoneyText.GetComponent<Text>().text = string.Empty;
				AddMoneyText.GetComponent<Text>().color = new Color(0.9372549f, 0.45882353f, 0.4627451f);
				AddMoney(-200, true);
			}

			my_color_count[card.open_color]++;

			yield return new WaitForSeconds(1f);
		}

		IsAllBonus = true;
		for (int h = 0; h < my_color_count.Length; h++)
		{
			if (my_color_count[h] >= 5)
			{
				ResultImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("COMPLETE_COLOR_BONUS");
				ResultImage.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
				ResultImage.SetActive(true);

				yield return new WaitForSeconds(1f);
				ResultImage.SetActive(false);

				sound03.PlayOneShot(sound03.clip);

				AddMoneyText.GetComponent<Text>().text = "+ 2000M";

				yield return new WaitForSeconds(1f);

				AddMoneyText.GetComponent<Text>().text = string.Empty;
				AddMoney(2000, true);

				// PlayerPrefs.GetInt returns 0 for a missing key, so the first bonus ever stores
				// 1. This write reaches disk through the Save calls that follow in the win or loss
				// step.
				int colorbonus = PlayerPrefs.GetInt("COMPLETE_COLOR_BONUS");
				colorbonus++;
				PlayerPrefs.SetInt("COMPLETE_COLOR_BONUS", colorbonus);

				yield return new WaitForSeconds(3f);
			}

			if (h != 0 && my_color_count[h] == 0)
			{
				IsAllBonus = false;
			}
		}

		if (IsAllBonus)
		{
			ResultImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("ALL_COLOR_BONUS");
			ResultImage.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
			ResultImage.SetActive(true);

			yield return new WaitForSeconds(1f);
			ResultImage.SetActive(false);

			sound03.PlayOneShot(sound03.clip);

			AddMoneyText.GetComponent<Text>().text = "+ 1000M";

			yield return new WaitForSeconds(1f);

			AddMoneyText.GetComponent<Text>().text = string.Empty;
			AddMoney(1000, true);

			int allbonus = PlayerPrefs.GetInt("ALL_COLOR_BONUS");
			allbonus++;
			PlayerPrefs.SetInt("ALL_COLOR_BONUS", allbonus);
			PlayerPrefs.Save();

			yield return new WaitForSeconds(3f);
		}

		// Higher money wins. On equal money, more target-colour cards wins, then fewer colour-0
		// cards, then GameMaster.isFirstAction decides; every other case is a loss. Example: both
		// at 1200M, both with 3 target cards, player 1 colour-0 card against the enemy's 2, so the
		// player wins.
		bool IsWin = false;

		if (player_money > enemy_money) 
		{
			IsWin = true;
		}else if(player_money == enemy_money)
		{
			// Each side is measured against its own target colour, using the tallies built during
			// the reveals.
			int mytarget_count = my_color_count[GameMaster.player_color];
			int enemytarget_count = color_count[GameMaster.enemy_color];

			if (mytarget_count > enemytarget_count)
			{
				IsWin = true;
			}else if (mytarget_count == enemytarget_count)
			{
				mytarget_count = my_color_count[0];
				enemytarget_count = color_count[0];

				if (mytarget_count < enemytarget_count)
				{
					IsWin = true;
				}else if (mytarget_count == enemytarget_count)
				{
					if(GameMaster.isFirstAction)
					{
						IsWin = true;
					}
				}
			}
		}

		if (IsWin)
		{
			ResultImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("WIN");
			ResultImage.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
			ResultImage.SetActive(true);
			sound01.PlayOneShot(sound01.clip);

			// Keeps an overall count and a count per chosen colour, under keys such as "WIN" and
			// "WIN3".
			int win = PlayerPrefs.GetInt("WIN");
			win++;
			int win_color = PlayerPrefs.GetInt("WIN" + GameMaster.player_color);
			win_color++;
			PlayerPrefs.SetInt("WIN", win);
			PlayerPrefs.SetInt("WIN" + GameMaster.player_color, win_color);

			int prize = PlayerPrefs.GetInt("PRIZE");
			// A win adds the final money to the stored PRIZE total and to the colour's own
			// PRIZE<colour>.
			prize += player_money;
			PlayerPrefs.SetInt("PRIZE", prize);
			PlayerPrefs.SetInt("PRIZE" + GameMaster.player_color, PlayerPrefs.GetInt("PRIZE" + GameMaster.player_color) + player_money);

			PlayerPrefs.Save();
		}
		else
		{
			ResultImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("LOSE");
			ResultImage.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
			ResultImage.SetActive(true);
			sound02.PlayOneShot(sound02.clip);

			int lose = PlayerPrefs.GetInt("LOSE");
			lose++;
			int lose_color = PlayerPrefs.GetInt("LOSE" + GameMaster.player_color);
			lose_color++;
			PlayerPrefs.SetInt("LOSE", lose);
			PlayerPrefs.SetInt("LOSE" + GameMaster.player_color, lose_color);

			int prize = PlayerPrefs.GetInt("PRIZE");
			// A loss adds the final money minus 1000 to both, so a finish of 800 lowers PRIZE by 200.
			prize += player_money - 1000;
			PlayerPrefs.SetInt("PRIZE", prize);
			PlayerPrefs.SetInt("PRIZE" + GameMaster.player_color, PlayerPrefs.GetInt("PRIZE" + GameMaster.player_color) + player_money - 1000);
			PlayerPrefs.Save();

			PlayerPrefs.Save();
		}

		// Leaves the verdict on screen for five seconds, then leaves the scene the same way the
		// result button does.
		yield return new WaitForSeconds(5f);
		GetResultButtonDown();

	}

	/// <summary>
	/// Public so a UI button can call it. Before loading MyPage it sets GameMaster.IsInit and
	/// resets SelectColor.player_color to 0.
	/// </summary>
	public void GetResultButtonDown()
	{
		GameMaster.IsInit = true;
		SelectColor.player_color = 0;
		SceneManager.LoadScene("MyPage");
	}

	/// <summary>
	/// Adds a signed amount to one side's working total and rewrites that side's label in the
	/// "&lt;amount&gt;M" form used in Start.
	/// </summary>
	private void AddMoney(int add_money, bool IsPlayer)
	{
		if(IsPlayer)
		{
			player_money += add_money;
			PlayerMoneyText.GetComponent<Text>().text = player_money + "M";
		}else
		{
			enemy_money += add_money;
			EnemyMoneyText.GetComponent<Text>().text = enemy_money + "M";
		}
	}
}
