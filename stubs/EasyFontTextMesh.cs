// Stand-in for EasyFont's EasyFontTextMesh: a text on screen.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    public string Text;
}
