/*
 * Tests text-input validators, a scene-placed singleton manager and colour matching by feeding
 * inputs and asserting results. Type feeds keys one at a time, keeping text and caret between
 * calls.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class RuleTests
{
    static string Type(TMP_InputValidator validator, string keys, out string refused)
    {
        string text = "";
        int pos = 0;
        refused = "";
        foreach (char ch in keys)
        {
            // Text and caret pass by ref so the validator edits them itself; a return of char 0
            // counts as a refused key.
            if (validator.Validate(ref text, ref pos, ch) == (char)0)
            {
                refused += ch;
            }
        }
        return text;
    }

    [Fact]
    public void DigitValidatorKeepsDigitsAndRefusesTheRest()
    {
        Assert.Equal("123", Type(new TMP_DigitValidator(), "1a2-3", out string refused));
        Assert.Equal("a-", refused);
    }

    [Fact]
    public void PhoneNumberValidatorFormatsTypedDigits()
    {
        Assert.Equal("(555) 123-4567", Type(new TMP_PhoneNumberValidator(), "555x1234567", out string refused));
        Assert.Equal("x", refused);
    }

    [Fact]
    public void AManagerAlreadyInTheSceneIsTheInstance()
    {
        Engine.Reset();
        Manager placed = new GameObject("GameController").AddComponent<Manager>();
        Assert.Equal(placed, Manager.Instance);
    }

    [Fact]
    public void ColoursMatchWithinATenthOnEachChannel()
    {
        Color a = new Color(0.5f, 0.2f, 0.9f);
        // Channel gaps of 0.08, 0.05 and 0.05 are all under 0.1, and alpha differs yet still
        // matches.
        Assert.True(FlowerNeeds.CompareColors(a, new Color(0.58f, 0.15f, 0.95f, 0)));
        // Each false case pushes one channel 0.15 away.
        Assert.False(FlowerNeeds.CompareColors(a, new Color(0.65f, 0.2f, 0.9f)));
        Assert.False(FlowerNeeds.CompareColors(a, new Color(0.5f, 0.35f, 0.9f)));
        Assert.False(FlowerNeeds.CompareColors(a, new Color(0.5f, 0.2f, 0.75f)));
    }
}
