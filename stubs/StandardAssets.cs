// Replacements for Unity's Standard Assets that the game uses (ScreenOverlay, MotionBlur, GrayscaleEffect,
// ColorCorrectionCurves, CharacterMotor). The image effects draw nothing (they are the renderer's); CharacterMotor
// holds the movement speeds that RunFunction sets. Written here from the game's calls; not Unity's code.
using System;
using UnityEngine;

public class ScreenOverlay : MonoBehaviour
{
    public enum OverlayBlendMode { Additive, ScreenBlend, Multiply, Overlay, AlphaBlend }
    public OverlayBlendMode blendMode = OverlayBlendMode.Overlay;
    public float intensity = 1;
    public Texture2D texture;
}

public class MotionBlur : MonoBehaviour { }

public class GrayscaleEffect : MonoBehaviour { }

public class ColorCorrectionCurves : MonoBehaviour { }

[Serializable]
public class CharacterMotorMovement
{
    public float maxForwardSpeed = 10;
    public float maxBackwardsSpeed = 10;
}

public class CharacterMotor : MonoBehaviour
{
    public CharacterMotorMovement movement = new CharacterMotorMovement();
}
