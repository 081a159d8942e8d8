/// <summary>
/// Something driven by a floor button: pDown is true while a vehicle holds the button down.
/// </summary>
public interface IButton {

	void OnButton(bool pDown);
}
