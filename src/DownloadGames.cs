/*
 * Declares openWindow as an import from __Internal, which in a WebGL build binds to a JavaScript
 * plugin function; the two button methods are empty.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DownloadGames : MonoBehaviour
{
    [DllImport("__Internal")]
    private static extern void openWindow(string url);

    public void DownloadZip()
    {
    }

    public void MoreGames()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
