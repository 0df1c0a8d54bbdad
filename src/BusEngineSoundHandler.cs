using UnityEngine;

/// <summary>
/// The bus engine's sound. GameplayScript disables it when music is off.
/// </summary>
public class BusEngineSoundHandler : MonoBehaviour
{
}
