// Stand-in for tk2dTextMesh, the text component of a paid Unity 2D toolkit: it holds the text.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
}
