/*
 * Holds four sprite lists assigned in the Unity inspector; Start performs no work.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteCache : MonoBehaviour {
    public List<Sprite> flag;
    public List<Sprite> alphabet;
    public List<Sprite> common;
    public List<Sprite> premium;

    private void Start() {
    }
}
