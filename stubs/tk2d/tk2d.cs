// Stand-in for 2D Toolkit (tk2d, an asset-store package): the text mesh and sprite that the game's scripts set.
// Not tk2d's code: nothing is drawn; the text and colour are kept so they can be read back.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";

    // tk2d builds the mesh from the text here; the stand-in has no mesh to build.
    public void Commit() { }
}

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
}
