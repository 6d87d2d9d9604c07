using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 此類別負責把 Modal 關掉
///
/// 使用時，直接把這個 Script 掛在 Modal 上的按鈕就可以了。
/// </summary>
public class CloseModal : MonoBehaviour {

	// Target modal.
	public GameObject modal;

	// Use this for initialization
	void Start () {

		// Attach to button OnClick event.
		this.GetComponent<Button>().onClick.AddListener(closeModal);
		
	}

	/// <summary>
	/// Close the modal and restore to default setting.
	/// </summary>
	void closeModal(){
		modal.SetActive(false);

		// Restore to GameGraphics default color, must change when menu art asset changed.
		GameGraphics.LOADOUT_MISC.weaponsWindow.bg.color = GameGraphics.COLOR_UI_VIVIDBLUE;
		GameGraphics.LOADOUT_MISC.weaponsWindow.headline.color = GameGraphics.COLOR_UI_VIVIDBLUE;
	}
	
}
