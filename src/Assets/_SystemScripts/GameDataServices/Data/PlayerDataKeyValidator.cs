/*
 * Accepts a key only if it has more than three characters, so "abcd" passes and "abc" fails.
 */
using UnityEngine;

public class PlayerDataKeyValidator {
    public bool IsValid (string key) {
        return key.Length > 3;
    }
}
