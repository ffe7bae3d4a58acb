/*
 * Stores a named light colour along with its RGB value, cached from ColourCalc. Both Equals
 * overloads compare names only, and SetColour refreshes the name and the RGB together. The
 * parameterless constructor gives gray, which ColourCalc treats as the absorbing colour.
 */
using UnityEngine;

public class LightColour : ScriptableObject {

    string colourName;
    Color rgb;


    public LightColour()
    {
        colourName = "gray";
        rgb = ColourCalc.RGB(colourName);
    }

    public LightColour(string name)
    {
        colourName = name;
        rgb = ColourCalc.RGB(colourName);
    }

    public string GetColourAsString()
    {
        return colourName;
    }

    public  bool Equals(string colour)
    {
        if (colour == colourName)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Delegates to the string overload, so two instances with the same name compare equal even
    /// when they are different objects.
    /// </summary>
    public bool Equals(LightColour colour)
    {
        if (Equals(colour.GetColourAsString()))
        {
            return true;
        }
        return false;
    }

    public void SetColour(string newColour)
    {
        colourName = newColour;
        rgb = ColourCalc.RGB(colourName);
    }

    public Color GetColourAsRGB()
    {
        return rgb;
    }

}
