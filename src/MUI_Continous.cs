using UnityEngine;

/// <summary>
/// Marks a MUI object whose hits MUI_Input ignores (a radar, for example).
/// </summary>
public class MUI_Continous : MonoBehaviour {

}
