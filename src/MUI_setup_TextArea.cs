using UnityEngine;

/// <summary>
/// Sits on a text field's TextMesh object. W is the width of the text area; MUI_InputText reads it
/// and disables this component.
/// </summary>
public class MUI_setup_TextArea : MonoBehaviour {

public float W;

}
