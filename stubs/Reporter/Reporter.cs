// Stand-in for the Reporter in-game log viewer asset: it draws nothing.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public void OnGUIDraw()
    {
    }
}
