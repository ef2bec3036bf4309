/*
 * Holds a fixed salt string and an alphanumeric glyph set as constants.
 */
using UnityEngine;

public static class SaveSalt {

    private const string glyphs = "abcdefghijklmnopqrstuvwxyz0123456789";

    public static readonly string Salt = "REPLACE_WITH_SALT";
}
