using UnityEngine;

/// <summary>
/// The example's own script: prints each message that MUI_Input sends its object.
/// </summary>
public class MessageLog : MonoBehaviour {

void Down() {
	Host.output.AppendLine(gameObject.name + ": Down");
}

void Up() {
	Host.output.AppendLine(gameObject.name + ": Up");
}

void Click() {
	Host.output.AppendLine(gameObject.name + ": Click");
}

}
