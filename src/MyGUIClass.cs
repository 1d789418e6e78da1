/*
 * On Awake, renders every character of the listed string into each assigned font's texture, so
 * later text drawing finds those glyphs ready.
 */
using UnityEngine;

public class MyGUIClass : MonoBehaviour {

    public Font[] fontToCache;
    private static readonly string kPrecacheFontGlyphsString = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789!@#$%^&*()-_+=~`[]{}|\\:;\"'<>,.?/ ";

    void Awake()
    {

        for (int i = 0; i < fontToCache.Length; i++)
        {
            fontToCache[i].RequestCharactersInTexture(kPrecacheFontGlyphsString);
        }

    }
}
