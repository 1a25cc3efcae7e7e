/*
 * Toggles the cursor lock with the L key and shows the matching hint in a Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockCursor : MonoBehaviour
{
	private bool _isCursorLocked;

	// Use this for initialization
	private void Start ()
    {
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		_isCursorLocked = false;
	}

	private void Update()
    {
		if (Input.GetKeyDown(KeyCode.L))
			LockCursore();
		// The flag is resynced from Cursor.visible every frame, so cursor changes made by other
		// scripts still leave the next L press toggling the right way.
		if (Cursor.visible)
        {
			GetComponent<Text>().text = "L - lock mouse cursor";
			_isCursorLocked = false;
		}
		else
        {
			GetComponent<Text>().text = "L - to unlock mouse cursor";
			_isCursorLocked = true;
		}
	}

	private void LockCursore()
    {
		if (!_isCursorLocked)
        {
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
			_isCursorLocked = true;
		}
		else if (_isCursorLocked)
        {
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			_isCursorLocked = false;
		}
	}
}
