using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServer;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class LoginSceneTests {

	/// <summary>
	/// Static state outlives a test, so each one starts new scenes and clears isEdit;
	/// ProfileOfAnAdultGoesToTheChapters checks it is still false after the form.
	/// </summary>
	public LoginSceneTests() {
		Scenes.Start();
		M_ButtonsMenuFooter.isEdit = false;
	}

	static LoginScript Login() {
		// One step lets the loaded scene's objects exist before Find looks for them.
		Application.LoadLevel("s2_LoginScene");
		Host.Step();
		return Scenes.Find<LoginScript>();
	}

	// The login with the signed-in player; the device is not registered, so the serial screen shows.
	static LoginScript LoggedIn() {
		LoginScript login = Login();
		login.autoLogin();
		Host.Step();
		return login;
	}

	static List<Dictionary<string, string>> Posted(string action) {
		// Requests with no "action" field give null here, so they never match.
		return Server.requests.Select(r => r.fields).Where(f => f.GetValueOrDefault("action") == action).ToList();
	}

	// AutoLogin posts the signed-in player and the device; a new player is saved; the gate shows the serial screen.
	[Fact]
	public void AutoLoginSavesANewPlayerAndShowsTheSerialScreen() {
		LoginScript login = LoggedIn();
		// Single() fails if the login posted nothing or posted more than once.
		Dictionary<string, string> sent = Posted("login").Single();
		Assert.Equal(("asha@mail.example", "Asha Rao", "device-0001", "player-1"), (sent["email"], sent["name"], sent["deviceID"], sent["userID"]));
		Assert.Equal(("Asha", "asha@mail.example"), (PlayerPrefs.GetString("pName"), PlayerPrefs.GetString("pEmail")));
		Assert.True(login.serialScreen.activeSelf);
		Assert.False(login.firstRegScreen.activeSelf);
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
	}

	// A returning player's details come from the server; the gate still holds.
	[Fact]
	public void AutoLoginSavesAReturningPlayersDetails() {
		Server.users["player-1"] = new User { userID = "player-1", lastLogin = DateTime.Now.AddDays(-1), countrycode = "91",
			mobile = "9876543210", dob = "1990-01-01", school = "Green Valley", grade = "7" };
		LoginScript login = LoggedIn();
		Assert.Equal(("9876543210", "1990-01-01", "Green Valley", "7"), (GSave.pMobile, GSave.dob, GSave.pSchool, GSave.pGrade));
		// Age is whole years as elapsed days over 365, truncated; for example, 13,150 days gives
		// 36.
		Assert.Equal((int)((DateTime.Now - new DateTime(1990, 1, 1)).TotalDays / 365), PlayerPrefs.GetInt("age"));
		// Details taken from the server do not mark the profile complete.
		Assert.Equal(0, GSave.profileComplete);
		Assert.True(login.serialScreen.activeSelf);
	}

	// With the server unreachable the game goes on to the chapters with chapter 1.
	[Fact]
	public void AutoLoginOfflineGoesToChapterOne() {
		// Set to 4 first, so the check for 1 shows that the offline path resets it.
		GState.chapterNum = 4;
		Server.unreachable = true;
		LoggedIn();
		Assert.Equal("s2_1_Chapters", Application.loadedLevelName);
		Assert.Equal(1, GState.chapterNum);
	}

	// An empty or untouched serial key is refused at once.
	[Theory]
	[InlineData("")]
	[InlineData("Please Enter Your Serial Key")]
	public void BlankSerialKeyIsInvalid(string key) {
		LoginScript login = LoggedIn();
		login.serialKey.text = key;
		login.SubmitSerialKey();
		Host.Step();
		Assert.Equal("Invalid Serial Key", login.errorLabel.text);
		Assert.Empty(Posted("use_serial_key"));
		Assert.False(login.serialKeySubmitted);
	}

	// A key is sent with the device and the server refuses it; the serial screen stays.
	[Fact]
	public void SentSerialKeyIsRefused() {
		LoginScript login = LoggedIn();
		login.serialKey.text = "KK-2024-0001";
		login.SubmitSerialKey();
		// The flag is raised at once and cleared by the refusal, so the key can be sent again.
		Assert.True(login.serialKeySubmitted);
		Host.Step();
		Dictionary<string, string> sent = Posted("use_serial_key").Single();
		Assert.Equal(("KK-2024-0001", "device-0001"), (sent["serialKey"], sent["deviceID"]));
		Assert.Equal("Invalid Serial Key", login.errorLabel.text);
		Assert.False(login.serialKeySubmitted);
		Assert.True(login.serialScreen.activeSelf);
		Assert.False(login.firstRegScreen.activeSelf);
	}

	// The lead is sent, thanked for, and the serial screen comes back.
	[Fact]
	public void SubmitLeadSendsTheLead() {
		LoginScript login = LoggedIn();
		login.GotoLeadScreen();
		Assert.True(login.leadScreen.activeSelf);
		Assert.False(login.serialScreen.activeSelf);
		// The spaces around the number are trimmed before the lead is stored.
		login.phoneNumberLabel.text = " 9876543210 ";
		login.emailAddressLabel.text = "asha@mail.example";
		login.SubmitLead();
		Host.Step();
		Assert.Equal(("asha@mail.example", "9876543210"), Server.leads.Single());
		Assert.Contains("Thank you for your interest: Our team will get back to you in 2-3 working days.", AndroidMessage.shown);
		Assert.False(login.leadScreen.activeSelf);
		Assert.True(login.serialScreen.activeSelf);
		Assert.False(login.leadSubmitted);
	}

	// The lead needs a ten digit phone and a valid email.
	[Theory]
	[InlineData("98765", "asha@mail.example", "Please Enter Valid Phone Number")]
	[InlineData("9876543210", "asha@mail", "Please Enter Valid Email Address")]
	[InlineData("", "", "Please Enter Valid Phone and Email")]
	public void SubmitLeadChecksPhoneAndEmail(string phone, string email, string message) {
		LoginScript login = LoggedIn();
		login.GotoLeadScreen();
		login.phoneNumberLabel.text = phone;
		login.emailAddressLabel.text = email;
		login.SubmitLead();
		Host.Step();
		Assert.Equal(message, login.errorLabel.text);
		Assert.Empty(Posted("save_lead"));
		Assert.True(login.leadScreen.activeSelf);
	}

	// Behind the gate: a used serial key shows the first form, as its success does.
	static LoginScript Profile(string dd, string mm, string yyyy, string phone) {
		LoginScript login = LoggedIn();
		// The test server never accepts a key, so the screens are switched by hand to reach the
		// form.
		login.serialScreen.SetActive(false);
		login.firstRegScreen.SetActive(true);
		login.dobDD.text = dd;
		login.dobMM.text = mm;
		login.dobYYYY.text = yyyy;
		login.countryCode.text = "91";
		login.phoneNum.text = phone;
		return login;
	}

	// An adult's details are posted and saved, then the chapters.
	[Fact]
	public void ProfileOfAnAdultGoesToTheChapters() {
		LoginScript login = Profile("01", "01", "1990", "9876543210");
		login.doneButtonClicked();
		// The form is posted before any step; the answer is only handled by the step below.
		Dictionary<string, string> sent = Posted("add_user_details").Single();
		Assert.Equal(("91", "9876543210", "1990-01-01", "player-1"), (sent["countrycode"], sent["mobile"], sent["dob"], sent["userID"]));
		Host.Step();
		Assert.Equal("s2_1_Chapters", Application.loadedLevelName);
		// DOB is saved as yyyyMMdd, while the post sends yyyy-MM-dd.
		Assert.Equal(("19900101", (int)((DateTime.Now - new DateTime(1990, 1, 1)).TotalDays / 365)), (PlayerPrefs.GetString("DOB"), PlayerPrefs.GetInt("age")));
		Assert.Equal((1, 1), (GSave.profileComplete, PlayerPrefs.GetInt("FirstForm")));
		Assert.False(M_ButtonsMenuFooter.isEdit);
	}

	// A child goes on to the school form, which is posted and saved, then the chapters.
	[Fact]
	public void ProfileOfAChildAsksForTheSchool() {
		// A birth year twelve years back gives age 11 or 12, whatever today's date; the adult
		// test's 1990 gives over 30.
		LoginScript login = Profile("15", "06", (DateTime.Now.Year - 12).ToString(), "9876543210");
		login.doneButtonClicked();
		Host.Step();
		Assert.True(login.secondRegScreen.activeSelf);
		Assert.False(login.firstRegScreen.activeSelf);
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
		login.schoolName.text = "Green Valley";
		login.gradePopUp.value = "7";
		login.schoolDoneClick();
		Dictionary<string, string> sent = Posted("add_user_school_details").Single();
		Assert.Equal(("Green Valley", "7"), (sent["school"], sent["grade"]));
		Host.Step();
		Assert.Equal("s2_1_Chapters", Application.loadedLevelName);
		Assert.Equal(("Green Valley", "7", 1), (PlayerPrefs.GetString("School"), PlayerPrefs.GetString("Grade"), PlayerPrefs.GetInt("profileComplete")));
		Assert.Equal(1, PlayerPrefs.GetInt("LOGIN"));
	}

	// Blank fields, the DD/MM/YYYY hints and short phones are refused; the server refuses an impossible date.
	[Theory]
	[InlineData("", "01", "1990", "9876543210", "All fields are required")]
	[InlineData("01", "01", "1990", "", "All fields are required")]
	[InlineData("DD", "01", "1990", "9876543210", "Invalid date of birth")]
	[InlineData("01", "01", "1990", "98765", "Invalid phone number")]
	[InlineData("31", "02", "1990", "9876543210", "Enter a valid date of birth")]
	public void ProfileChecksItsFields(string dd, string mm, string yyyy, string phone, string message) {
		LoginScript login = Profile(dd, mm, yyyy, phone);
		login.doneButtonClicked();
		Host.Step();
		Assert.Equal(message, login.errorLabel.text);
		// The pressed flag is cleared on every refusal, so the form stays sendable.
		Assert.False(login.doneButtonPressed);
		Assert.True(login.firstRegScreen.activeSelf);
		// A null dob on the server shows that no refused form was saved.
		Assert.Null(Server.users["player-1"].dob);
	}

	// The school form needs a school and a grade.
	[Theory]
	[InlineData("", "7", "Please enter the name of your School/College")]
	[InlineData("Green Valley", "", "Please select a Grade")]
	public void SchoolFormChecksItsFields(string school, string grade, string message) {
		LoginScript login = Profile("01", "01", "1990", "9876543210");
		login.secondRegScreen.SetActive(true);
		login.schoolName.text = school;
		login.gradePopUp.value = grade;
		login.schoolDoneClick();
		Host.Step();
		Assert.Equal(message, login.errorLabel.text);
		Assert.Empty(Posted("add_user_school_details"));
		Assert.False(login.schoolDoneButtonPressed);
	}

	// The skips and back go to the chapters.
	[Theory]
	[InlineData("SkipClicked")]
	[InlineData("schoolSkipClick")]
	[InlineData("backClick")]
	public void SkipsAndBackGoToTheChapters(string button) {
		LoginScript login = Profile("01", "01", "1990", "9876543210");
		// The button method is looked up by name; after a rename GetMethod returns null and Invoke
		// throws.
		typeof(LoginScript).GetMethod(button).Invoke(login, null);
		Assert.Equal("s2_1_Chapters", Application.loadedLevelName);
	}

	// An account used on another device is logged out and signed out, back to the login.
	[Fact]
	public void LoggedInElsewhereLogsOut() {
		LoginScript login = Profile("01", "01", "1990", "9876543210");
		// A second device on the account makes the server answer that it is used elsewhere.
		Server.users["player-1"].devices.Add("device-0002");
		login.doneButtonClicked();
		Host.Step();
		Assert.Equal("Sorry, this device is not the registered device for your account.", login.errorLabel.text);
		// The first step shows the refusal; this one logs out, signs out and reloads the login;
		// the next one draws its buttons.
		Host.Step();
		// The logout takes this device off the account, leaving only the other one.
		Assert.Equal(new[] { "device-0002" }, Server.users["player-1"].devices);
		Assert.True(PlayGamesPlatform.Instance.signedOut);
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
		Host.Step();
		Assert.True(Scenes.Find("googleLoginButton").activeSelf);
		Assert.False(Scenes.Find<LoginScript>().serialScreen.activeSelf);
	}

	// A form the server refuses (used elsewhere, and the logout cannot reach the server) can be sent again.
	[Theory]
	[InlineData("doneButtonClicked", "add_user_details")]
	[InlineData("schoolDoneClick", "add_user_school_details")]
	public void RefusedFormCanBeSentAgain(string button, string action) {
		LoginScript login = Profile("01", "01", "1990", "9876543210");
		login.schoolName.text = "Green Valley";
		login.gradePopUp.value = "7";
		Server.users["player-1"].devices.Add("device-0002");
		MethodInfo send = typeof(LoginScript).GetMethod(button);
		send.Invoke(login, null);
		// Set after the form is posted, so the form still gets its refusal and only the logout
		// that follows fails.
		Server.unreachable = true;
		Host.Step();
		Host.Step();
		Assert.Equal("Please connect to the internet", login.errorLabel.text);
		Server.unreachable = false;
		send.Invoke(login, null);
		// Two posts show the pressed flag was cleared after the failed logout.
		Assert.Equal(2, Posted(action).Count);
	}

	static RegistrationScreen Registration() {
		Login();
		RegistrationScreen form = Scenes.Find<RegistrationScreen>();
		form.nameInput.value = "Asha Rao";
		form.emailInput.value = "asha@mail.example";
		// Chained assignment gives both password fields the same text.
		form.passInput.value = form.passInput2.value = "secret";
		form.phoneInput.value = "9876543210";
		form.parentPhoneInput.value = "9123456780";
		form.ageInput.value = "12";
		form.parentCountryPopup.value = form.myCountryPopup.value = "91";
		form.genderPopup.value = "Female";
		return form;
	}

	// A valid form posts RegisterUser; the licence server refuses the secure key and the form stays.
	[Fact]
	public void RegisterUserIsRefused() {
		RegistrationScreen form = Registration();
		form.SubmitForm();
		// The preloader shows while RegisterUser is pending; the refusal hides it.
		Assert.True(AndroidNativeUtility.preloaderShown);
		Dictionary<string, string> sent = Posted("RegisterUser").Single();
		// "unknown1grr" is the device id the host reports; LoginOfAnotherAccountsDeviceIsRefused
		// keys on the same string.
		Assert.Equal(("Asha Rao", "asha@mail.example", "9123456780", "unknown1grr"), (sent["user_name"], sent["email_id"], sent["user_parentphone"], sent["deviceid"]));
		Host.Step();
		Assert.Equal("Invalid Secure Key", form.errorLabel.text);
		Assert.False(AndroidNativeUtility.preloaderShown);
		form.SubmitForm();
		Host.Step();
		Assert.Equal(2, Posted("RegisterUser").Count);
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
	}

	// A second Submit before the answer saves nothing and stays; the refusal then shows.
	[Fact]
	public void SecondSubmitBeforeTheAnswerWaits() {
		RegistrationScreen form = Registration();
		form.SubmitForm();
		// A second submit while the first is pending must neither save a login nor leave the
		// scene.
		form.SubmitForm();
		Assert.Equal(0, PlayerPrefs.GetInt("loggedIn"));
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
		Host.Step();
		Assert.Equal("Invalid Secure Key", form.errorLabel.text);
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
	}

	// Each field is checked with its message, and nothing is posted.
	[Theory]
	[InlineData("emailInput", "", "Email cannot be blank")]
	[InlineData("emailInput", "asha@mail", "Invalid Email ID")]
	[InlineData("passInput2", "", "Passwords cannot be blank")]
	[InlineData("passInput2", "secrets", "Passwords do not match.")]
	[InlineData("phoneInput", "987654321", "Invalid Phone Number. Provide a 10 digit number to continue")]
	[InlineData("parentPhoneInput", "91234567801", "Invalid Parent's Phone Number. Provide a 10 digit number to continue")]
	[InlineData("ageInput", "", "Require all fields")]
	public void RegistrationChecksItsFields(string field, string value, string message) {
		RegistrationScreen form = Registration();
		((UIInput)typeof(RegistrationScreen).GetField(field).GetValue(form)).value = value;
		form.SubmitForm();
		Host.Step();
		Assert.Equal(message, form.errorLabel.text);
		Assert.Empty(Posted("RegisterUser"));
	}

	// Behind the gate: a registration the server accepts hands its answer to the referral check.
	static void Registered(RegistrationScreen form) {
		// data is private, so the accepted answer is set by reflection, and SendReferral runs as a
		// success would call it.
		BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
		typeof(RegistrationScreen).GetField("data", own).SetValue(form,
			SimpleJSON.JSON.Parse("{\"data\":[{\"city\":\"Pune\",\"schoolname\":\"Green Valley\",\"class\":\"7\",\"section\":\"B\"}]}"));
		typeof(RegistrationScreen).GetMethod("SendReferral", own).Invoke(form, null);
	}

	// The profile is saved, the parent gets the SMS, the login goes on to the chapters.
	[Fact]
	public void RegisteredPlayerLogsInToTheChapters() {
		RegistrationScreen form = Registration();
		Registered(form);
		Assert.Equal(("Pune", "Green Valley"), (form.cityInput.text, form.schoolInput.text));
		Assert.Equal(("Asha Rao", "9123456780", 1), (PlayerPrefs.GetString("pName"), PlayerPrefs.GetString("pParentsMobile"), PlayerPrefs.GetInt("bRegistered")));
		// The SMS request is found by its URL, as it carries no action field.
		Assert.Equal("9123456780", Server.requests.Single(r => r.url.Contains("sendsms")).fields["mobile"]);
		Assert.Equal("asha@mail.example", Posted("loginUser").Single()["email"]);
		Host.Step();
		Assert.Equal("s2_1_Chapters", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("loggedIn"));
	}

	// A referral code goes on only when the server knows it.
	[Theory]
	[InlineData(true, "s2_1_Chapters")]
	[InlineData(false, "s2_LoginScene")]
	public void ReferralCodeIsChecked(bool known, string level) {
		if (known)
			Server.referralCodes.Add("FRIEND1");
		RegistrationScreen form = Registration();
		form.refCodeInput.value = "FRIEND1";
		Registered(form);
		Host.Step();
		// The code is posted whether or not it is known; the next step brings the server's
		// verdict.
		Assert.Equal("FRIEND1", Posted("updateCollectNew").Single()["usedcode"]);
		Host.Step();
		Assert.Equal(level, Application.loadedLevelName);
		if (!known)
			Assert.Equal("Invalid Referral Code", form.errorLabel.text);
	}

	// With the server out of reach at the referral check or at the login, the player is told and the
	// preloader goes.
	[Theory]
	[InlineData("FRIEND1")]
	[InlineData("")]
	public void RegistrationOfflineAfterTheGateSaysSo(string code) {
		RegistrationScreen form = Registration();
		form.refCodeInput.value = code;
		// SubmitForm is skipped here, so the preloader is shown by hand to prove the failure hides
		// it.
		AndroidNativeUtility.ShowPreloader("Registering...", "Please wait...");
		Server.unreachable = true;
		Registered(form);
		Host.Step();
		Assert.Equal("Please Connect to the internet", form.errorLabel.text);
		Assert.False(AndroidNativeUtility.preloaderShown);
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
	}

	// A device already linked to another account is refused at the login.
	[Fact]
	public void LoginOfAnotherAccountsDeviceIsRefused() {
		// deviceOwners is keyed by the deviceid that RegisterUser sends.
		Server.deviceOwners["unknown1grr"] = "ravi@mail.example";
		RegistrationScreen form = Registration();
		Registered(form);
		Host.Step();
		Assert.Equal("User already registered to this device. Please login with registered id", form.errorLabel.text);
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
	}

	// The buttons switch between the login, school and other forms.
	[Fact]
	public void RegistrationButtonsSwitchScreens() {
		RegistrationScreen form = Registration();
		form.otherClick();
		Assert.Equal((false, true), (form.schoolRegScreen.activeSelf, form.otherRegScreen.activeSelf));
		form.schoolClick();
		Assert.Equal((true, false), (form.schoolRegScreen.activeSelf, form.otherRegScreen.activeSelf));
		form.GotoLogin();
		Assert.True(form.loginScreen.activeSelf);
		// GotoLogin deactivates the form's own object as well as showing the login.
		Assert.False(form.gameObject.activeSelf);
	}

	// "touch to continue" waits hidden behind the gate; shown, a tap goes on to the menu.
	[Fact]
	public void TouchToContinueLoadsTheMenu() {
		Application.LoadLevel("s2_LoginScene");
		Host.Step();
		// While it is hidden, a tap must not load the menu.
		Scenes.Tap("touchToContinue");
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
		Scenes.Find("touchToContinue").SetActive(true);
		Scenes.Tap("touchToContinue");
		Assert.Equal("s3_MenuScene", Application.loadedLevelName);
	}
}
