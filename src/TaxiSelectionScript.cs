using UnityEngine;

/// <summary>
/// The bus selection screen's script. Its screen is not in these files.
/// </summary>
public class TaxiSelectionScript : MonoBehaviour
{
}
