// The login scene (s2_LoginScene), as the scripts load it by name (see Scenes.cs).
using UnityEngine;

public static partial class Scenes {

	static partial void BuildLogin() {
		// The forms wait hidden until the login answers; the inputs show their hints.
		LoginScript login = Spawn<LoginScript>("LoginScript");
		foreach (GameObject screen in new[] { login.firstRegScreen, login.secondRegScreen, login.serialScreen, login.leadScreen })
			screen.SetActive(false);
		login.dobDD.text = "DD";
		login.dobMM.text = "MM";
		login.dobYYYY.text = "YYYY";
		login.serialKey.text = "Please Enter Your Serial Key";
		// The registration form opens on the school form; the login panel waits hidden.
		RegistrationScreen registration = Spawn<RegistrationScreen>("RegistrationScreen");
		registration.loginScreen.SetActive(false);
		registration.otherRegScreen.SetActive(false);
		// Nothing in the scripts shows "touch to continue": it waits hidden, like the forms.
		Spawn<A2_LoginSceneScript>("touchToContinue").gameObject.SetActive(false);
	}
}
