/*
 * Swaps the object's main texture to match a LightColour. The tex array is indexed in alphabetical
 * order of colour name and needs at least 13 entries. Any name not listed, gray included, falls
 * back to the white texture at index 11.
 */
using UnityEngine;

public class ColourChanger : MonoBehaviour {


    public Texture[] tex;

    public void SelectTexture(LightColour col)
    {
        // This also renames the GameObject to the colour name; the switch then reads the colour
        // back through that name property.
        name = col.GetColourAsString();
	    switch (name)
	    {
	    	case "blue": renderer.material.SetTexture("_MainTex", tex[0]);break;
			case "cobalt": renderer.material.SetTexture("_MainTex", tex[1]);break;
			case "crimson": renderer.material.SetTexture("_MainTex", tex[2]);break;
			case "cyan": renderer.material.SetTexture("_MainTex", tex[3]);break;
			case "green": renderer.material.SetTexture("_MainTex", tex[4]);break;
			case "lime": renderer.material.SetTexture("_MainTex", tex[5]);break;
			case "magenta": renderer.material.SetTexture("_MainTex", tex[6]);break;
			case "orange": renderer.material.SetTexture("_MainTex", tex[7]);break;
			case "red": renderer.material.SetTexture("_MainTex", tex[8]);break;
			case "turquoise": renderer.material.SetTexture("_MainTex", tex[9]);break;
			case "violet": renderer.material.SetTexture("_MainTex", tex[10]);break;
			case "white": renderer.material.SetTexture("_MainTex", tex[11]);break;
			case "yellow": renderer.material.SetTexture("_MainTex", tex[12]);break;
			default: renderer.material.SetTexture("_MainTex", tex[11]);break;
	    }
    }

}
