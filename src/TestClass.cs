/*
 * On Start, caches the SpriteRenderer and looks up two shaders by name, then switches the sprite
 * to the GUI text shader in white. normalSprite swaps back to Sprite/Default. Shader.Find returns
 * null for a name it cannot find.
 */
using UnityEngine;

public class TestClass : MonoBehaviour {

    SpriteRenderer myRenderer;
    Shader shaderGUIText;
    Shader shaderSpritesDefault;

	// Use this for initialization
	void Start () {
        myRenderer = GetComponent<SpriteRenderer>();
        shaderGUIText = Shader.Find("GUI/Text Shader");
        shaderSpritesDefault = Shader.Find("Sprite/Default");

        whiteSprite();
	}

    private void whiteSprite()
    {
        myRenderer.material.shader = shaderGUIText;
        myRenderer.color = Color.white;
    }

    private void normalSprite()
    {
        myRenderer.material.shader = shaderSpritesDefault;
        myRenderer.color = Color.white;
    }
}
