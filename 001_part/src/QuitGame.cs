/*
 * Exposes a public Quit method that asks Unity to close the running application.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour {
    public void Quit()
    {
        Application.Quit();
    }
}
