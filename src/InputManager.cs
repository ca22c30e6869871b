using UnityEngine;
using UnityEngine.UI;

public class InputManager : MonoBehaviour {
	private InputField inputField;
	// Use this for initialization
	void Start () {
		inputField = this.GetComponent<InputField>();
		InitInputField();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// 「OnChange」や「OnSubmit」から呼べるように
	/// </summary>
	public void InputLogger()
	{
		// テキストを取得する
		string text = inputField.text;
		// Logに出力する
		Debug.Log(text);

		// An empty entry is ignored, so the stored name is never replaced by an empty string and
		// the tutorial stays on its current step.
		if(text == string.Empty)
		{
			return;
		}

		PlayerPrefs.SetString("USER_NAME", text);
		PlayerPrefs.Save();
		// Saving a name moves the tutorial to step 1 and restarts its page count.
		Tutorial.progress = 1;
		Tutorial.click_count = 0;
		InitInputField();
	}

	/// <summary>
	/// 次に新しい文字を入力できるように初期化する
	/// </summary>
	private void InitInputField()
	{
		// テキストを削除する
		inputField.text = string.Empty;
		// 再度入力できるようにする
		inputField.ActivateInputField();
	}
}
