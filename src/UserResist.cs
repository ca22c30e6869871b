/*
 * Holds an InputField; InitInputField clears its text and gives it focus so the cursor sits there.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserResist : MonoBehaviour {
    private InputField inputField;
	// Use this for initialization
	void Start () {
		
	}
	
	public void InputLogger () {
		
	}

    void InitInputField()
    {
        this.inputField.text = string.Empty;//初期化
        this.inputField.ActivateInputField();//カーソルを強制で合わせる
    }
}
