/*
 * Runs the Google Play sign-in and registration flow for the login scene. autoLogin gathers
 * Android device details and posts a login form; forms for profile details, school details, serial
 * keys, leads and logout go to the same GRead.regURL endpoint. Every request except logout is
 * handed to WaitForRequest with a tag that picks how its response updates GSave, PlayerPrefs and
 * which screen is active. Boolean flags block repeat submissions while a request is pending and
 * are reset on failure. deviceID is filled only by autoLogin, so the serial key and logout
 * requests rely on it having run first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;
using System.IO;
using System.Text.RegularExpressions;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Drives a chain of screens: login, then either the serial screen (device not registered) or the
/// first registration screen, then possibly the second (school) screen, and finally the
/// "s2_1_Chapters" scene.
/// </summary>
public class LoginScript : MonoBehaviour {
	
	private string regURL;
	private JSONNode data;

	/// <summary>
	/// Used only by SubmitLead. The local part is alphanumeric runs joined by single '+', '-', '_'
	/// or '.' characters; the domain is one or more labels ending in a dot, then a 2 to 17
	/// character alphanumeric suffix.
	/// </summary>
	private Regex emailPattern = new Regex(@"^([0-9a-zA-Z]([\+\-_\.][0-9a-zA-Z]+)*)+@(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]*\.)+[a-zA-Z0-9]{2,17})$");
	/// <summary>
	/// Matches exactly ten ASCII digits, for example "9876543210", and nothing longer or shorter.
	/// </summary>
	private Regex phonePattern = new Regex(@"^([0-9]){10}$");

	/// <summary>
	/// Set from the "newuser" field of the login response.
	/// </summary>
	private bool newUser;

	public GameObject firstRegScreen;
	public GameObject secondRegScreen;

	public UIPopupList gradePopUp;

	public UILabel errorLabel;
	public GameObject errorBox;

	private string deviceID;
	private string platform;
	private string modelNum;

	private string mobileNum;
	private string mobileCC;

	private bool bIsStudent;

	/// <summary>
	/// Static, so these survive scene loads; the skip handlers set them to false and the school
	/// success path sets isSecondRegPage back to true.
	/// </summary>
	public static bool isFirstRegPage = true;
	public static bool isSecondRegPage = true;

	public bool isEdit;
	/// <summary>
	/// Re-entry guards: each is set when its button starts a request and cleared when validation or
	/// the server response fails, so a second tap during a pending request is ignored.
	/// </summary>
	public bool doneButtonPressed;
	public bool 	schoolDoneButtonPressed;
	public bool bSkipped;
	public bool serialKeySubmitted;
	public bool leadSubmitted;

	public UILabel countryCode;
	public UILabel phoneNum;
	public UILabel dobYYYY;
	public UILabel dobMM;
	public UILabel dobDD;
	public UILabel schoolName;

	public string dateofbirth;
	
	public GameObject serialScreen;
	public GameObject leadScreen;

	public UILabel serialKey;
	public UILabel emailAddressLabel;
	public UILabel phoneNumberLabel;

	public GameObject googleLoginButton;
	// Use this for initialization
	void Start () {
		// Loads saved player data before ShowSomething, which reads GSave.profileComplete to
		// choose a screen.
		GSave.readPlayerNguiData ();
		Debug.Log ("LOGIN" + PlayerPrefs.GetInt ("LOGIN"));
		ShowSomething ();
		Debug.Log ("DOB " + GSave.dob);
	}

	/// <summary>
	/// A stored "LoggedOut" of 1 (written by SendLogout) shows only the Google button; otherwise
	/// the school screen opens when editing a profile whose profileComplete is 0.
	/// </summary>
	public void ShowSomething() {
		int LoggedOut = PlayerPrefs.GetInt ("LoggedOut");
		if (LoggedOut == 1) {
			googleLoginButton.SetActive (true);
			firstRegScreen.SetActive (false);
			secondRegScreen.SetActive (false);
			serialScreen.SetActive (false);
		}
		else if(M_ButtonsMenuFooter.isEdit && GSave.profileComplete == 0) {
			Debug.Log ("isSecondWorking");
			secondRegScreen.SetActive (true);
		}
	}

	/// <summary>
	/// Posts a "login" action with Google identity and device fields; the result is handled by the
	/// "login" case of WaitForRequest.
	/// </summary>
	public void autoLogin() {
				// Must run first because it fills deviceID, platform and modelNum, which this form
				// and the later serial key and logout requests send.
				GetDeviceDetails();
				
				Debug.Log("AutoLogin Started");
				
				WWWForm form = new WWWForm();
				
				form.AddField("action", "login");
                
                form.AddField("game", GRead.regGame);
                
				// In the Windows editor there is no Play Games user, so fixed test values replace
				// the email, name and user ID.
				string email = Application.platform == RuntimePlatform.WindowsEditor ? "test.user@mail.example" : ((PlayGamesLocalUser)Social.localUser).Email;
				
				form.AddField("email", email);
				
				string name = Application.platform == RuntimePlatform.WindowsEditor ? "Test User" : Social.localUser.userName;
				
				form.AddField("name", name);
				
				form.AddField("deviceID", deviceID);
				
				form.AddField("platform", platform);
				
				form.AddField("modelnum", modelNum);
				
				form.AddField("version", Application.version);

				string userID = Application.platform == RuntimePlatform.WindowsEditor ? "100000000000000000000" : PlayGamesPlatform.Instance.GetUserId();

				form.AddField("userID", userID);

				Debug.Log("AutoLogin Request Sent");

				Debug.Log("REG--userID: " + userID);
				
				// WWW starts the POST immediately; the coroutine below only waits for it to
				// finish.
				WWW request = new WWW(GRead.regURL, form);
				
				StartCoroutine(WaitForRequest(request, "login"));
	}
	
	/// <summary>
	/// For example, a message at t=0 sets the counter to 1 and another at t=3 sets it to 2, so the
	/// first timer wakes at t=5, sees 1 ≠ 2 and leaves the box; the second fades it at t=8.
	/// </summary>
	int errorBoxShown; // only the latest message's timer hides the box

	/// <summary>
	/// Started by string name so StartCoroutine("hideErrorBoxIn5Seconds") can find it; each call
	/// captures the counter value at start.
	/// </summary>
	private IEnumerator hideErrorBoxIn5Seconds() {
		int shown = ++errorBoxShown;
		yield return new WaitForSeconds (5);
		if (shown == errorBoxShown)
			TweenAlpha.Begin (errorBox, 0.5f, 0);
	}
	
	/// <summary>
	/// Sets the text and fades the box in, but starts no hide timer, so the box stays visible until
	/// something else fades it.
	/// </summary>
	private void ShowError(string msg) {
		errorLabel.text = msg;
		TweenAlpha.Begin (errorBox, 0.5f, 1);
	}
	
	/// <summary>
	/// Reads Android's Settings.Secure ANDROID_ID through the UnityPlayer activity's content
	/// resolver via JNI; the platform string is fixed to "Android".
	/// </summary>
	private void GetDeviceDetails() {
		modelNum = SystemInfo.deviceModel;
		platform = "Android";
		AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");	
		AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
		deviceID = secure.CallStatic<string>("getString", contentResolver, "android_id");
	}
	
	/// <summary>
	/// Resets the loading screen before loading the chapters scene, the same pair of calls used on
	/// the other exits to that scene.
	/// </summary>
	public void backClick() {
        L_LoadingScreen.resetAndLoad();
		Application.LoadLevel ("s2_1_Chapters");
	}	

	/// <summary>
	/// Validates the first registration form and posts "add_user_details"; the guard stays set
	/// until the response or a validation failure clears it.
	/// </summary>
	public void doneButtonClicked() {
		Debug.Log ("Reg Req Calling");
		if (doneButtonPressed == true) {
			return;
		}
		doneButtonPressed = true;
		// Empty labels fail first; the next check catches labels still showing their "DD", "MM" or
		// "YYYY" placeholder text.
		if (dobDD.text == string.Empty || dobMM.text == string.Empty || dobYYYY.text == string.Empty || countryCode.text == string.Empty || phoneNum.text == string.Empty) {
			errorLabel.text = "All fields are required";
			TweenAlpha.Begin (errorBox, 0.5f, 1);
			StartCoroutine ("hideErrorBoxIn5Seconds");
			doneButtonPressed = false;
			return;
			
		}
		if (dobDD.text == "DD" || dobMM.text == "MM" || dobYYYY.text == "YYYY") { 
            errorLabel.text = "Invalid date of birth";
            TweenAlpha.Begin(errorBox, 0.5f, 1);
            StartCoroutine("hideErrorBoxIn5Seconds");
            doneButtonPressed = false;
            return;
		}
		// Only the length is checked here, so eleven or more characters, or non-digits, still pass
		// to the server.
		if(phoneNum.text.Length < 10) {
            errorLabel.text = "Invalid phone number";
            TweenAlpha.Begin(errorBox, 0.5f, 1);
            StartCoroutine("hideErrorBoxIn5Seconds");
            doneButtonPressed = false;
            return;
		}
		              
		
	    WWWForm form = new WWWForm();             
	                                              
	    form.AddField("action", "add_user_details");
	                                              
	    form.AddField("game", GRead.regGame);                        
	                                              
	    form.AddField("countrycode", countryCode.text);
	                                              
	    form.AddField("mobile", phoneNum.text);   
	                                              

	    // Sent as year-month-day, for example "2001" + "-" + "05" + "-" + "09" gives "2001-05-09";
	    // a bad date comes back as the "incorrect_dob" error.
	    form.AddField("dob", dobYYYY.text + "-" + dobMM.text + "-" + dobDD.text);
	                                              
	    form.AddField("userID", PlayGamesPlatform.Instance.GetUserId());
	                                              
	    WWW request = new WWW(GRead.regURL, form);
	                                              
	    StartCoroutine(WaitForRequest(request, "add_user_details"));
	}

	/// <summary>
	/// Validates the school form and posts "add_user_school_details"; both the school name and a
	/// grade selection are required.
	/// </summary>
	public void schoolDoneClick() {
		if (schoolDoneButtonPressed == true) {
			return;
		}
		schoolDoneButtonPressed = true;
		if (schoolName.text == string.Empty) {
			errorLabel.text = "Please enter the name of your School/College";
			TweenAlpha.Begin (errorBox, 0.5f, 1);
			StartCoroutine ("hideErrorBoxIn5Seconds");
			schoolDoneButtonPressed = false;
			return;
		}

		if (gradePopUp.value == string.Empty) {
			errorLabel.text = "Please select a Grade";
			TweenAlpha.Begin (errorBox, 0.5f, 1);
			StartCoroutine ("hideErrorBoxIn5Seconds");
			schoolDoneButtonPressed = false;
			return;
		}
		
		WWWForm form = new WWWForm();	
		
		form.AddField("action", "add_user_school_details");
		
		form.AddField("game", GRead.regGame);

		form.AddField("school", schoolName.text);
		
		form.AddField("grade", gradePopUp.value);

		form.AddField("userID", PlayGamesPlatform.Instance.GetUserId());
		
		WWW request = new WWW(GRead.regURL, form);
		
		// The tag "schoolRegregister" must match the case name in WaitForRequest exactly, or the
		// success branch is never reached.
		StartCoroutine(WaitForRequest(request, "schoolRegregister"));
		
	}
	
	/// <summary>
	/// Waits for a request, then routes by reqTAG: transport errors first, then a non-empty
	/// "errors" array in the JSON, then the tag-specific success case.
	/// </summary>
	private IEnumerator WaitForRequest(WWW request, string reqTAG) {
		
		yield return request;

		Debug.Log("[" + reqTAG + "] Response: " + ((request.error == null) ? request.text : "Error: " + request.error));
		
		if (request.error != null) {
			
			Debug.Log("Connect to the internet");
			// A network failure on login does not block play: the player is sent straight to the
			// chapters scene with chapter 1 selected.
			if(reqTAG == "login") {
				doneButtonPressed = false;
				GState.chapterNum = 1;
                L_LoadingScreen.resetAndLoad();
                Application.LoadLevel("s2_1_Chapters");
			}
			if(reqTAG == "add_user_details") {
				doneButtonPressed = false;
				errorLabel.text = "Please connect to the internet";
				TweenAlpha.Begin (errorBox, 0.5f, 1);
				StartCoroutine ("hideErrorBoxIn5Seconds");				
			}
			if (reqTAG == "schoolRegregister") {
				schoolDoneButtonPressed = false;
				errorLabel.text = "Please connect to the internet";
				TweenAlpha.Begin (errorBox, 0.5f, 1);
				StartCoroutine ("hideErrorBoxIn5Seconds");
			}
			if (reqTAG == "use_serial_key") {
				serialKeySubmitted = false;
				errorLabel.text = "Please connect to the internet";
				TweenAlpha.Begin (errorBox, 0.5f, 1);
				StartCoroutine ("hideErrorBoxIn5Seconds");
			}
			if (reqTAG == "save_lead") {
				leadSubmitted = false;
				errorLabel.text = "Please connect to the internet";
				TweenAlpha.Begin (errorBox, 0.5f, 1);
				StartCoroutine ("hideErrorBoxIn5Seconds");
			}

		} else {

			JSONNode resJSON = JSON.Parse(request.text);
			
			// Only the first error string is used; the tag-specific guard is cleared before the
			// message is mapped to text.
			if (resJSON != null && resJSON["errors"] != null && resJSON["errors"].Count > 0) {
				string errorMessage = (string) resJSON["errors"][0];
				if (reqTAG == "add_user_details") {
					doneButtonPressed = false;
				} else if (reqTAG == "schoolRegregister") {
					schoolDoneButtonPressed = false;
				} else if (reqTAG == "save_lead") {
					leadSubmitted = false;
				}
				
				if (errorMessage.Equals("incorrect_dob")) {
					doneButtonPressed = false;
					errorLabel.text = "Enter a valid date of birth";
					TweenAlpha.Begin (errorBox, 0.5f, 1);
                    StartCoroutine("hideErrorBoxIn5Seconds");
				} else if (errorMessage.Equals("already_registered")) {
					errorLabel.text = "User is already registered";
					TweenAlpha.Begin (errorBox, 0.5f, 1);
					StartCoroutine ("hideErrorBoxIn5Seconds");
				} else if (errorMessage.Equals ("logged_in_elsewhere")) {
					errorLabel.text = "Sorry, this device is not the registered device for your account.";
					TweenAlpha.Begin (errorBox, 0.5f, 1);
					StartCoroutine("SendLogout");
					StartCoroutine ("hideErrorBoxIn5Seconds");
				} else if (errorMessage.Equals ("serial_key_used")) {
					serialKeySubmitted = false;
					errorLabel.text = "Serial Key has already been used";
					TweenAlpha.Begin (errorBox, 0.5f, 1);
					StartCoroutine ("hideErrorBoxIn5Seconds");
				} else if (errorMessage.Equals ("invalid_serial_key")) {
					serialKeySubmitted = false;
					errorLabel.text = "Invalid Serial Key";
					TweenAlpha.Begin (errorBox, 0.5f, 1);
					StartCoroutine ("hideErrorBoxIn5Seconds");
				} else {
					errorLabel.text = "Error: Something went wrong";
					TweenAlpha.Begin (errorBox, 0.5f, 1);
					StartCoroutine ("hideErrorBoxIn5Seconds");
				}
			} else {

				DateTime bdate;
				TimeSpan age;
				double ageNum;
				
				switch (reqTAG) {

				case "login":

					resJSON = JSON.Parse (request.text);

					// The response has already been parsed once above; this parse gives the same
					// tree.
					newUser = resJSON ["newuser"].AsBool;

					if (newUser) {
						Debug.Log ("if Calling");

						// Keeps only the first word of the Google display name, for example "Ada
						// Lovelace" becomes "Ada".
						string username = Social.localUser.userName.Split (' ') [0];
						string useremail = ((PlayGamesLocalUser)Social.localUser).Email;
						GSave.pEmail = useremail;
						GSave.pName = username;
						GSave.savePlayerNguiData ();
						GSave.profileComplete = 0;

					} else {
						// Clearing "LoggedOut" here means the next ShowSomething will not force
						// the Google button screen.
						PlayerPrefs.SetInt ("LoggedOut", 0);
						Debug.Log ("Login Response: " + resJSON);

						Debug.Log ("GSave Data: Age: " + GSave.age);
						int lastLoginTime = resJSON ["time_since_last_login"].AsInt;

						string name = resJSON ["name"].Value;
						GSave.pName = name.Split (' ') [0];
						Debug.Log ("SETTING pName AS : " + name.Split (' ') [0]);

						string countrycode = resJSON ["countrycode"].Value;
						GSave.pUserCountryCode = countrycode;
						Debug.Log ("SETTING pUserCountryCode AS : " + countrycode);

						string phoneNum = resJSON ["mobile"].Value;
						GSave.pMobile = phoneNum;
						Debug.Log ("SETTING pMobile AS : " + phoneNum);
						Debug.Log ("phone number " + phoneNum);

						Debug.Log ("Checking for Value: DOB: " + resJSON ["dob"].Value);
						Debug.Log ("Checking for Value: School: " + resJSON ["school"].Value);

						// The server's JSON null reads back as the string "null", so that text
						// marks a missing date of birth.
						if (resJSON ["dob"].Value != "null") {
							string dob = resJSON ["dob"].Value;
							GSave.dob = dob;
							Debug.Log ("SETTING dob AS : " + dob);
							bdate = System.Convert.ToDateTime (dob);
							age = DateTime.Now - bdate;
							// Age in whole years is days divided by 365, truncated: 7310 days
							// gives 20.03, so age 20 and profileComplete 1; 7299 days gives 19.99,
							// so age 19 and 0.
							ageNum = age.TotalDays / 365;
							GSave.age = (int)ageNum;
							Debug.Log ("SETTING age AS : " + (int)ageNum);

							if (GSave.age >= 20) {
								GSave.profileComplete = 1;
								Debug.Log ("SETTING profileComplete AS : 1, Reason: Non-empty DOB, Age >= 20");
							} else {
								GSave.profileComplete = 0;
								Debug.Log ("SETTING profileComplete AS : 0, Reason: Non-empty DOB, Age < 20");
							}

						} else {
							GSave.profileComplete = 0;
							Debug.Log ("SETTING profileComplete AS : 0, Reason: Empty DOB");
						}

						Debug.Log ("1: After DOB");
						Debug.Log ("Profile Complete: " + GSave.profileComplete);
						Debug.Log ("School: " + resJSON ["school"]);
						// School data marks the profile complete regardless of the age result
						// above.
						if (resJSON ["school"].Value != "null") {
							string school = resJSON ["school"] ["school"].Value;
							string grade = resJSON ["school"] ["grade"].Value;
							string section = resJSON ["school"] ["section"].Value;

							GSave.pSchool = school;
							GSave.pGrade = grade;
							GSave.pSection = section;

							GSave.profileComplete = 1;

							Debug.Log ("SETTING pSchool AS : " + school);
							Debug.Log ("SETTING pGrade AS : " + grade);
							Debug.Log ("SETTING pSection AS : " + section);
							Debug.Log ("SETTING profileComplete AS : 1, Reason: Non-empty School Data");
						}

						Debug.Log ("2: After school");
						Debug.Log ("Profile Complete: " + GSave.profileComplete);
						GSave.savePlayerNguiData ();
						Debug.Log ("SAVING GSave Data");
					}

					// Checked for both new and returning users; an unregistered device goes to the
					// serial screen and skips the scene load.
					bool bDeviceRegistered = resJSON ["device_registered"].AsBool;

					if (!bDeviceRegistered) {
						Debug.Log ("Device not registered");
						ShowSerialScreen ();
						GSave.profileComplete = 0;
						break;
					} 

			
					// "FirstForm" is 0 until the first form succeeds (and is reset by
					// ShowSerialScreen), so a registered device still shows that form until then.
					if (bDeviceRegistered && PlayerPrefs.GetInt ("FirstForm") == 0) {
						Debug.Log ("Device already registered");
						firstRegScreen.SetActive (true);
						break;
					} else {
                        L_LoadingScreen.resetAndLoad();
                        Application.LoadLevel("s2_1_Chapters");
                    }

					break;
				case "add_user_details":

			    	// Completing the form adds 30 to chapter 1's stored score, then totals
			    	// chapters 1 to numberOfChapters: scores 50, 40, 10 become 80, 40, 10, total
			    	// 130; with 2 swords and currencyForSword 25 the saved value is 130 − 50 = 80.
			    	int FirstHighScore = PlayerPrefs.GetInt ("leaderHighScore1");
					PlayerPrefs.SetInt ("leaderHighScore1", FirstHighScore + 30);
					PlayerPrefs.Save ();

					int totalOverallLearningScore = 0;

					for (int i=1; i<=GRead.numberOfChapters; i++) {
						totalOverallLearningScore += PlayerPrefs.GetInt ("leaderHighScore" + i);
					}

					GSave.saveUsedLCForSwords (totalOverallLearningScore - (GSave.getSwordsDeductedThruLC () * GRead.currencyForSword));
					PlayerPrefs.SetInt ("firstPage", 1);

	                Debug.Log ("Reg Req Called");
	                errorLabel.text = "Saving Details ...";
	                TweenAlpha.Begin(errorBox, 0.5f, 1);
	                StartCoroutine("hideErrorBoxIn5Seconds");
	                firstRegScreen.SetActive(false);

	                // Converts the label text with Convert.ToInt32, so it relies on the labels
	                // holding numbers after the placeholder checks.
	                bdate = new DateTime(System.Convert.ToInt32(dobYYYY.text), System.Convert.ToInt32(dobMM.text), System.Convert.ToInt32(dobDD.text));
	                age = DateTime.Now - bdate;
	                ageNum = age.TotalDays / 365;

	                // Saved without separators, for example "20010509", unlike the dashed server
	                // format.
	                GSave.dob = dobYYYY.text + dobMM.text + dobDD.text;

	                GSave.age = (int) ageNum;

	             	GSave.savePlayerNguiData();

	                // Strictly greater than 20 here: ageNum 20.5 goes to the chapters scene with
	                // audio switched on, while 19.9 opens the school screen.
	                if(ageNum > 20) {
	                   
	                    PlayerPrefs.SetInt("ISEDIT", 1);
						M_ButtonsMenuFooter.isEdit = false;
						GSave.profileComplete = 1;
                        L_LoadingScreen.resetAndLoad();
						GState.gameMusic = true;
		                GState.gameSound = true;
		                GState.slideSound = true;
		                GSave.setGameAudio(1);
		                GSave.setGameMusic(1);
		                GSave.setSlideAudio(1);
		                GSave.savePlayerNguiData ();
						Application.LoadLevel("s2_1_Chapters");
	                } else {
						M_ButtonsMenuFooter.isEdit = true;
						secondRegScreen.SetActive(true);
	                }

					// Marks the first form as done so a later login with a registered device skips
					// straight to the chapters scene.
					PlayerPrefs.SetInt ("FirstForm", 1);
					PlayerPrefs.Save ();


	                break;
	                
	                
	            // Applies the same +30 chapter 1 score bonus and total as the first form, then
	            // stores school and grade locally and loads the chapters scene.
	            case "schoolRegregister":
						int SecondFormHighScore = PlayerPrefs.GetInt ("leaderHighScore1");
						PlayerPrefs.SetInt ("leaderHighScore1", SecondFormHighScore + 30);
						PlayerPrefs.Save ();
						int totalOverallSeconFormLearningScore = 0;

						for (int i=1; i<=GRead.numberOfChapters; i++) {
							totalOverallSeconFormLearningScore += PlayerPrefs.GetInt ("leaderHighScore" + i);
						}

						GSave.saveUsedLCForSwords (totalOverallSeconFormLearningScore - (GSave.getSwordsDeductedThruLC () * GRead.currencyForSword));
	                


	                
	                errorLabel.text = "Saving Details ...";
	                TweenAlpha.Begin(errorBox, 0.5f, 1);
	                StartCoroutine("hideErrorBoxIn5Seconds");
	                
	                secondRegScreen.SetActive(false);
	                
	                
	                PlayerPrefs.SetInt("LOGIN", 1);
					M_ButtonsMenuFooter.isEdit = true;
	                
	                isSecondRegPage = true;
	                
	                GSave.pSchool = schoolName.text;
					GSave.pGrade = gradePopUp.value;
					GSave.profileComplete = 1;

					GSave.savePlayerNguiData();
					Application.LoadLevel("s2_1_Chapters");
	    			break;
	    			
				// A successful key moves from the serial screen to the first registration form;
				// the guard is cleared on both outcomes.
				case "use_serial_key":
					bool bSuccess = resJSON ["success"].AsBool;
					if (bSuccess) {
						serialScreen.SetActive (false);
						firstRegScreen.SetActive (true);
					} else {
						Debug.Log ("Use Serial Key Returned False, this shouldn't happen");
						errorLabel.text = "Use Serial Key Returned False, this shouldn't happen";
						TweenAlpha.Begin (errorBox, 0.5f, 1);
						StartCoroutine ("hideErrorBoxIn5Seconds");
					}
					serialKeySubmitted = false;
					break;

				// Shows a native Android dialog, then returns to the serial screen so a key can
				// still be entered.
				case "save_lead":
					AndroidMessage.Create ("Thank you for your interest", "Our team will get back to you in 2-3 working days.");
					leadScreen.SetActive (false);
					serialScreen.SetActive (true);
					leadSubmitted = false;
					break;
					
	            default:
	                break;
	            }
			}
		}
	}

	/// <summary>
	/// Resetting "FirstForm" to 0 makes the first registration form appear again after a key is
	/// accepted.
	/// </summary>
	public void ShowSerialScreen() {
		PlayerPrefs.SetInt ("FirstForm", 0);
		PlayerPrefs.Save ();
		Debug.Log ("Show Serial Screen");
		serialScreen.SetActive (true);
	}

	/// <summary>
	/// Blocked while a serial key request is pending so the screen cannot change under it.
	/// </summary>
	public void GotoLeadScreen() {
		if (serialKeySubmitted) {
			return;
		}
		serialScreen.SetActive (false);
		leadScreen.SetActive (true);
	}

	public void SubmitSerialKey() {
		if (serialKeySubmitted) {
			return;
		}
		string key = serialKey.text;

		Debug.Log ("Key entered");
		// The label's hint text counts as empty input.
		if (String.IsNullOrEmpty(key) || key == "Please Enter Your Serial Key") {
			errorLabel.text = "Invalid Serial Key";
			TweenAlpha.Begin (errorBox, 0.5f, 1);
			StartCoroutine ("hideErrorBoxIn5Seconds");
		} else {
			SendSerialKey(key);     
			serialKeySubmitted = true;
		}
	}

	/// <summary>
	/// Sends the deviceID captured by autoLogin with the key; the result comes back under the
	/// "use_serial_key" tag.
	/// </summary>
	private void SendSerialKey(string key) {

		Debug.Log("Sending Serial Key");
		
		string reqTag = "use_serial_key";
		
		WWWForm reqForm = new WWWForm();
		
		reqForm.AddField("game", GRead.regGame);
		
		reqForm.AddField("action", "use_serial_key");
		
		reqForm.AddField("serialKey", key);
		
		reqForm.AddField("deviceID", deviceID);
		
		WWW request = new WWW (GRead.regURL, reqForm);
		
		StartCoroutine (WaitForRequest (request, reqTag));
	}

	public void GotoSerialScreen() {
		if (leadSubmitted) {
			return;
		}
		leadScreen.SetActive (false);
		serialScreen.SetActive (true);
	}

	/// <summary>
	/// Both phone and email must match their patterns; the message names whichever failed, or both.
	/// </summary>
	public void SubmitLead() {
		if (leadSubmitted) {
			return;
		}
		// Trimmed first, so surrounding spaces do not break the anchored patterns.
		string phone = phoneNumberLabel.text.Trim();
		string email = emailAddressLabel.text.Trim ();

		bool phoneOk = phonePattern.IsMatch (phone);
		bool emailOk = emailPattern.IsMatch (email);

		if (!phoneOk && !emailOk) {
			errorLabel.text = "Please Enter Valid Phone and Email";
			TweenAlpha.Begin (errorBox, 0.5f, 1);
			StartCoroutine ("hideErrorBoxIn5Seconds");
		} else if (!phoneOk) {
			errorLabel.text = "Please Enter Valid Phone Number";
			TweenAlpha.Begin (errorBox, 0.5f, 1);
			StartCoroutine ("hideErrorBoxIn5Seconds");
		} else if (!emailOk) {
			errorLabel.text = "Please Enter Valid Email Address";
			TweenAlpha.Begin (errorBox, 0.5f, 1);
			StartCoroutine ("hideErrorBoxIn5Seconds");
		} else {
			SendLead(email, phone);
			leadSubmitted = true;
		}
	}

	/// <summary>
	/// Posts the lead under the "save_lead" tag; SubmitLead sets the guard only after this call.
	/// </summary>
	private void SendLead(string email, string phone) {
		
		string reqTag = "save_lead";
		
		WWWForm reqForm = new WWWForm();
		
		reqForm.AddField("game", GRead.regGame);
		
		reqForm.AddField("action", "save_lead");
		
		reqForm.AddField("emailID", email);
		
		reqForm.AddField("mobile", phone);
		
		WWW request = new WWW(GRead.regURL, reqForm);
		
		StartCoroutine(WaitForRequest(request, reqTag));

	}

	/// <summary>
	/// The guard is set and cleared within the same call, so it only blocks taps before the scene
	/// load takes effect.
	/// </summary>
	public void schoolSkipClick() {
		if (schoolDoneButtonPressed == true) {
			return;
		}
		schoolDoneButtonPressed = true;
	
		secondRegScreen.SetActive(false);
		schoolDoneButtonPressed = false;
		Application.LoadLevel ("s2_1_Chapters");
		isSecondRegPage = false;
		M_ButtonsMenuFooter.isEdit = true;
		PlayerPrefs.SetString ("SCHOOL", string.Empty);
		PlayerPrefs.SetInt ("ISEDIT", 0);
	}
	
	/// <summary>
	/// Leaves doneButtonPressed and bSkipped set and clears the stored "DOB" before leaving for the
	/// chapters scene.
	/// </summary>
	public void SkipClicked() {
		if (doneButtonPressed == true) { 
			return;
		}
		doneButtonPressed = true;
		bSkipped = true;
		Application.LoadLevel("s2_1_Chapters");
		isFirstRegPage = false;
		M_ButtonsMenuFooter.isEdit = true;
		isSecondRegPage = false;
		PlayerPrefs.SetString ("DOB", string.Empty);
		PlayerPrefs.SetInt ("ISEDIT", 0);
	}

	/// <summary>
	/// Clears local login flags before contacting the server, so they stay cleared even if the
	/// logout request fails.
	/// </summary>
	private IEnumerator SendLogout() {
		AndroidNativeUtility.ShowPreloader("Loading", "Please Wait");
		PlayerPrefs.SetInt ("GOOGLE", 0);
		PlayerPrefs.SetInt ("LOGIN", 0);
		Debug.Log ("ClickedOut" + PlayerPrefs.GetInt ("GOOGLE"));
		_GameCenterManager.bEditMode = false;
		_GameCenterManager.bSnailRushUser = false;


		string reqTag = "logout";
		
		WWWForm reqForm = new WWWForm();
		
		reqForm.AddField("game", GRead.regGame);
		
		reqForm.AddField("action", "logout");
		
		reqForm.AddField("userID", PlayGamesPlatform.Instance.GetUserId());
		
		reqForm.AddField("deviceID", deviceID);
		
		WWW request = new WWW(GRead.regURL, reqForm);
		
		yield return request;
		
		// Only a successful request signs out of Play Games, sets "LoggedOut" to 1 and reloads the
		// login scene; on failure the preloader is hidden and the player stays here.
		if (request.error == null) {
			PlayGamesPlatform.Instance.SignOut ();
			PlayerPrefs.SetInt ("LoggedOut", 1);
			PlayerPrefs.Save ();
			AndroidNativeUtility.HidePreloader();
			Application.LoadLevel ("s2_LoginScene");
		} else {
			AndroidNativeUtility.HidePreloader();
			Debug.Log("Error logging out: " + request.error);
			errorLabel.text = "Please connect to the internet";
			TweenAlpha.Begin (errorBox, 0.5f, 1);
			StartCoroutine ("hideErrorBoxIn5Seconds");
		}
	}
}
