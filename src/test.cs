/*
 * Drives a sign-up form: SubmitForm checks the email, passwords and two phone numbers, then posts
 * a registration form to GRead.regURL and waits for the reply in WaitForRequest. A reply carrying
 * city data is stored in the data field and passed to SendReferral, which may redeem the referral
 * code before RegComplete copies the form into GSave and Login posts a login request. WaitForLogin
 * then marks the player logged in and loads the chapters scene. SubmitForm and the reply handlers
 * share bFirstTime, bWaiting and bErrorFree to tell whether a registration is still pending or has
 * gone through. Each status message is shown in errorBox, and hideErrorBoxIn5Seconds fades it out.
 */
using UnityEngine;
using System.Collections;

public class RegistrationScreen : MonoBehaviour
{
    private const string pattern = "^([0-9a-zA-Z]([\\+\\-_\\.][0-9a-zA-Z]+)*)+@(([0-9a-zA-Z][-\\w]*[0-9a-zA-Z]*\\.)+[a-zA-Z0-9]{2,17})$";
    string regURL;
    public UIInput nameInput, emailInput, passInput, passInput2, refCodeInput, keyInput, ageInput, phoneInput, parentPhoneInput;
    public UILabel schoolInput, classInput, sectionInput, cityInput;
    public UIPopupList genderPopup, myCountryPopup, parentCountryPopup; 

    public UILabel errorLabel;
    public GameObject errorBox;
    public UILabel signUpBtn, userName, userEmail;

    /// <summary>
    /// Submit state: 0 means the form may be validated and posted, and 1 means a registration
    /// request was started. The reply handlers set it back to 0 on any failure so the user can
    /// submit again.
    /// </summary>
    int bFirstTime;
    /// <summary>
    /// Set true only once every field check in SubmitForm has passed. WaitForSMS also sets it true
    /// after a sent SMS.
    /// </summary>
    bool bErrorFree;

    public GameObject loginScreen;

    /// <summary>
    /// True while the registration request is in flight, so a second press of SubmitForm cannot
    /// take the go-to-game branch early.
    /// </summary>
    bool bWaiting = false;

    /// <summary>
    /// Server reply saved by WaitForRequest and read later by RegComplete, so RegComplete needs it
    /// to be set first.
    /// </summary>
    SimpleJSON.JSONNode data;

    void Start()
    {
        GState.sendAnalytic("SceneNavigation","SceneName","s2_LoginSceneRegistration");
        errorLabel.text = string.Empty;
        bFirstTime = 0;

        bWaiting = false;

        regURL = GRead.regURL;

        // PlayerPrefs.GetInt returns 0 when the key is missing, so only a stored 1 from an earlier
        // login skips this screen.
        if (PlayerPrefs.GetInt("loggedIn") == 1)
        {
            loginScreen.SetActive(true);
            this.gameObject.SetActive(false);
        }

    }

    public GameObject schoolRegScreen, otherRegScreen;

    void Update()
    {
        // Runs every frame, so the labels follow any change to the stored name or email without an
        // explicit refresh.
        userName.text = "" + PlayerPrefs.GetString("Name");
        userEmail.text = "" + PlayerPrefs.GetString("EMAIL");
    }

    public void otherClick()
    {
        schoolRegScreen.SetActive(false);
        otherRegScreen.SetActive(true);
    }

    public void schoolClick()
    {
        schoolRegScreen.SetActive(true);
        otherRegScreen.SetActive(false);
    }

    public void MatchPasswords()
    {
        passInput.value = "test";
        passInput2.value = "test";
    }

    public void GotoLogin()
    {
        GState.sendAnalytic("Buttons", "s2_LoginSceneRegistration", "Login");
        loginScreen.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void SubmitForm()
    {
        Debug.Log("SubmitForm");

        // The first press validates and posts. A later press only loads the game, and only once
        // the registration has been accepted and no request is pending.
        if (bFirstTime == 0)
        {

            bErrorFree = false;

            // Each check stops at the first failure, so only one error message shows at a time.
            // The order is email, email format, blank passwords, matching passwords, then phone
            // lengths.
            if (string.IsNullOrEmpty(emailInput.value))
            {
                bWaiting = false;
                errorLabel.text = "Email cannot be blank";
                TweenAlpha.Begin(errorBox, 0.25f, 1f);
                StartCoroutine(hideErrorBoxIn5Seconds());
                return;
            }

            if (!System.Text.RegularExpressions.Regex.IsMatch(emailInput.value, pattern))
            {
                bWaiting = false;
                errorLabel.text = "Invalid Email ID";
                TweenAlpha.Begin(errorBox, 0.25f, 1f);
                StartCoroutine(hideErrorBoxIn5Seconds());
                return;
            }


            if (string.IsNullOrEmpty(passInput.value) || string.IsNullOrEmpty(passInput2.value))
            {
                bWaiting = false;
                errorLabel.text = "Passwords cannot be blank";
                TweenAlpha.Begin(errorBox, 0.25f, 1f);
                StartCoroutine(hideErrorBoxIn5Seconds());
                return;
            }

            if (passInput.value != passInput2.value)
            {
                bWaiting = false;
                errorLabel.text = "Passwords do not match.";
                TweenAlpha.Begin(errorBox, 0.5f, 1f);
                StartCoroutine(hideErrorBoxIn5Seconds());
                Debug.Log("{PASSWORD bWaiting: " + bWaiting);
                return;
            }

            // Only the character count is checked: any 10 characters pass and digits are not
            // enforced. A null value here would throw, unlike the IsNullOrEmpty checks above.
            if (phoneInput.value.Length != 10)
            {
                bWaiting = false;
                errorLabel.text = "Invalid Phone Number. Provide a 10 digit number to continue";
                TweenAlpha.Begin(errorBox, 0.5f, 1f);
                StartCoroutine(hideErrorBoxIn5Seconds());
                Debug.Log("PHONE bWaiting: " + bWaiting);
                return;
            }

            if (parentPhoneInput.value.Length != 10)
            {
                bWaiting = false;
                errorLabel.text = "Invalid Parent's Phone Number. Provide a 10 digit number to continue";
                TweenAlpha.Begin(errorBox, 0.5f, 1f);
                StartCoroutine(hideErrorBoxIn5Seconds());
                Debug.Log("PARENT PHONE bWaiting: " + bWaiting);
                return;
            }


            bErrorFree = true;


            // Name and age are checked only after bErrorFree is already true. If either is blank,
            // the form is not posted, but bErrorFree stays true while bFirstTime stays 0.
            if (nameInput.value != string.Empty && ageInput.value != string.Empty)
            {
                AndroidNativeUtility.ShowPreloader("Registering...", "Please wait...");

                bWaiting = true;

                //Create new User Data
                WWWForm form = new WWWForm();
                form.AddField("action", "RegisterUser");
                form.AddField("user_name", nameInput.value);
                form.AddField("email_id", emailInput.value);
                form.AddField("password", passInput.value);
                form.AddField("securecode", "SECURE_CODE_PLACEHOLDER");
                form.AddField("user_gender", genderPopup.value);
                form.AddField("user_age", ageInput.value);
                form.AddField("user_pcountry", parentCountryPopup.value);
                form.AddField("user_country", myCountryPopup.value);
                form.AddField("user_phone", phoneInput.value);
                form.AddField("user_parentphone", parentPhoneInput.value);
                // Only the first entry of GRead.gameName is sent as the chapter.
                form.AddField("chapter", GRead.gameName[0]);
                form.AddField("usedcode", refCodeInput.value);
                form.AddField("deviceid", GetDeviceId());


                errorLabel.text = "Please Wait...";
                TweenAlpha.Begin(errorBox, 0.5f, 1f);
                StartCoroutine(hideErrorBoxIn5Seconds());

                // The request starts as soon as the WWW is built. The coroutine only waits for it
                // and then handles the reply.
                WWW req = new WWW(GRead.regURL, form);
                StartCoroutine(WaitForRequest(req));
            }
            else
            {
                bWaiting = false;
                errorLabel.text = "Require all fields";
                TweenAlpha.Begin(errorBox, 0.5f, 1f);
                StartCoroutine(hideErrorBoxIn5Seconds());
                Debug.Log("error: " + errorLabel.text);
                Debug.Log("ALLFIELDS bWaiting: " + bWaiting);
                return;
            }

            // This is reached only after a request was started. The else branch above returns
            // early and leaves the state at 0.
            bFirstTime = 1;

        }
        else if (bFirstTime == 1 && bErrorFree && !bWaiting) //registration succeed and will now Go to Game
        {
            Debug.Log("GotoGame");
            PlayerPrefs.SetInt("loggedIn", 1);
            PlayerPrefs.Save();
            L_LoadingScreen.resetAndLoad();
            Application.LoadLevel("s2_1_Chapters");
        }
        Debug.Log("bWaiting: " + bWaiting);
    }


    IEnumerator WaitForRequest(WWW request)
    {
        Debug.Log("Waiting For Request to complete");
        // Yielding a WWW resumes the coroutine once the download has finished, whether it
        // succeeded or failed.
        yield return request;
        Debug.Log("Request completed");
        // On a transport error the state goes back to 0 and not-waiting, so the next SubmitForm
        // press validates and posts again.
        if (request.error != null)
        {
            Debug.Log("WWW Error: " + request.error);
            errorLabel.text = "Please Connect to the internet";
            TweenAlpha.Begin(errorBox, 0.5f, 1f);
            StartCoroutine(hideErrorBoxIn5Seconds());

            bWaiting = false;
            bFirstTime = 0;
            AndroidNativeUtility.HidePreloader();

            yield break;
        }

        Debug.Log("WWW Ok!: " + request.text);

        SimpleJSON.JSONNode data = SimpleJSON.JSONNode.Parse(request.text);

        if (data == null)
        {
            Debug.Log("Data was null");
            errorLabel.text = "No Data received";
            bFirstTime = 0;
            bWaiting = false;

            TweenAlpha.Begin(errorBox, 0.5f, 1f);
            StartCoroutine(hideErrorBoxIn5Seconds());

            AndroidNativeUtility.HidePreloader();
        }
        else if (data["data"][0]["name"] != null)
        {
            int errorCode = int.Parse((data["data"][0]["name"]));

            AndroidNativeUtility.HidePreloader();

            // For code 11 and any code not listed, the label keeps its current text, usually
            // "Please Wait..." from SubmitForm, but the box is still shown.
            switch (errorCode)
            {
				case 1:     errorLabel.text = "Email ID already registered"; break;
				case 2:     errorLabel.text = "Invalid Secure Key"; break;
				case 3:     errorLabel.text = "Secure Key already activated"; break;
				case 10:	errorLabel.text = "Device ID was blank, cannot Register";break;
                case 12: errorLabel.text = "Device already linked with another account. Please Login with registered email"; break;
                case 11: break;
            }

            bFirstTime = 0;
            bWaiting = false;

            Debug.Log("ERRORCODE: bWaiting = " + bWaiting);

            TweenAlpha.Begin(errorBox, 0.5f, 1f);
            StartCoroutine(hideErrorBoxIn5Seconds());
        }
        else if (data["data"][0]["city"] != null)
        {
            // The local variable shadows the field of the same name, so this assignment is what
            // makes the reply visible to RegComplete.
            this.data = data;
            bWaiting = false;
            SendReferral();
            
        }

    }

    /// <summary>
    /// Reads the first element of the stored reply, shows the school details in the four labels,
    /// and copies the form values into GSave before saving them. An SMS goes out only when the
    /// parent country popup value is exactly "91".
    /// </summary>
    void RegComplete()
    {
        //Save data received from JSON
        string city = data["data"][0]["city"];
        string schoolName = data["data"][0]["schoolname"];
        string studentClass = data["data"][0]["class"];
        string section = data["data"][0]["section"];

        Debug.Log("city: " + city);
        Debug.Log("schoolname: " + schoolName);
        Debug.Log("studentclass: " + studentClass);
        Debug.Log("section: " + section);

        cityInput.text = city;
        schoolInput.text = schoolName;
        classInput.text = studentClass;
        sectionInput.text = section;

        string pName = (nameInput.value);
        string pMobile = (phoneInput.value);
        string pParentsMobile = (parentPhoneInput.value);
        string pEmail = emailInput.value;
        string pLicense = keyInput.value;

        string pParentCountry = parentCountryPopup.value;
        string pMyCountry = myCountryPopup.value;


        Debug.Log("[REG] pName = " + pName);
        Debug.Log("[REG] pMobile = " + pMobile);
        Debug.Log("[REG] pParentsMobile = " + pParentsMobile);
        Debug.Log("[REG] pEmail = " + pEmail);
        // This logs the UIInput object itself, not its text value.
        Debug.Log("[REG] pLicense = " + keyInput);

        ////Insert into character Data 
        GSave.pName = pName;
        GSave.pEmail = pEmail;
        GSave.pMobile = pMobile;
        GSave.pParentsMobile = pParentsMobile;
        GSave.pLicense = pLicense;
        GSave.bRegistered = 1;
        GSave.pParentCountryCode = pParentCountry;
        GSave.pUserCountryCode = pMyCountry;

        GSave.savePlayerNguiData();
        // The comparison is against the popup's value string, so it must be exactly "91".
        if (GSave.pParentCountryCode == "91") //india
            SendSMS();
    }

    void SendSMS()
    {

        // The message is built from GSave.pName and GRead.productName, so RegComplete must have
        // set GSave.pName before this runs.
        string smsMessage = "Dear Parent, Brightleaf Learning welcomes you to the Brightleaf way of learning! Your child, " + GSave.pName + " has entered an exciting world of gamified learning by installing the " + GRead.productName + " app. In case of any query, feel free to write us at support@brightleaf.example -Team Brightleaf";

        string smsURL = "http://sms-gateway.example/sendsms/sendsms.php";
        WWWForm smsform = new WWWForm();
        smsform.AddField("username", "SMS_USERNAME_PLACEHOLDER");
        smsform.AddField("password", "SMS_PASSWORD_PLACEHOLDER");
        smsform.AddField("type", "TEXT");
        smsform.AddField("sender", "BRTLF");
        // Sent to the parent number stored in GSave by RegComplete, not read again from the input
        // field.
        smsform.AddField("mobile", GSave.pParentsMobile);
        smsform.AddField("message", smsMessage);

        WWW smsReq = new WWW(smsURL, smsform);
        // Failure here only logs and does not block login, because Login has already been called
        // by the caller.
        StartCoroutine(WaitForSMS(smsReq));
    }

    /// <summary>
    /// The referral code is optional. With an empty code, registration finishes and login starts at
    /// once. Otherwise both steps wait for the server to accept the code.
    /// </summary>
    void SendReferral() 
    {
        Debug.Log("[REF] SendReferral");
        errorLabel.text = "Checking Referral Code";
        TweenAlpha.Begin(errorBox, 0.5f, 1f);
        StartCoroutine(hideErrorBoxIn5Seconds());

        if (!string.IsNullOrEmpty(refCodeInput.value)) {
            errorLabel.text = "Verifying Referral Code";
            Debug.Log("[REF] Verifying Referral Code " + refCodeInput.value);

            WWWForm form = new WWWForm();
            form.AddField("action", "updateCollectNew");
            form.AddField("usedcode", refCodeInput.value);
            form.AddField("type", "Add");

            WWW req = new WWW(GRead.regURL, form);
            StartCoroutine(WaitForUpdateCode(req));
        } 
        else {
            errorLabel.text = "Skipping Referral Code since it was empty";
            Debug.Log("[REF] Skipping Referral Code since it was empty");
            // RegComplete must come before Login so that GSave is filled and saved before the
            // scene can change.
            RegComplete(); // referral code is optional, if it didnt exist continue registered
            Login();
        }
    }

    IEnumerator WaitForUpdateCode(WWW req)
    {
        yield return req; 

        if (req.error == null) {
            Debug.Log("[REF] Update code returned response:" + req.text);
            SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(req.text);
            
            // An empty "name" or the literal "Not Success" counts as a rejected code. Registration
            // then stops here without calling RegComplete or Login, and the preloader is hidden.
            if (string.IsNullOrEmpty(node["data"][0]["name"] ) ||
                node["data"][0]["name"] == "Not Success")
            { //empty reply
                errorLabel.text = "Invalid Referral Code";
                TweenAlpha.Begin(errorBox, 0.25f, 1f);
                StartCoroutine(hideErrorBoxIn5Seconds());
                Debug.Log("[REF] Invalid Referral Code");
                AndroidNativeUtility.HidePreloader();
            }
            else { 
                errorLabel.text = "Referral Succeeded...Logging In";
                Debug.Log("[REF] Referral Succeeded...Logging In");
                TweenAlpha.Begin(errorBox, 0.25f, 1f);
                StartCoroutine(hideErrorBoxIn5Seconds());
                RegComplete(); // referral succeeded, continue
                Login();
            }
        }
        else {
            Debug.Log("[REF] Update code error, connection failed"); 
            errorLabel.text = "Please Connect to the internet";
            TweenAlpha.Begin(errorBox, 0.5f, 1f);
            StartCoroutine(hideErrorBoxIn5Seconds());
            AndroidNativeUtility.HidePreloader();
        }
    }

    /// <summary>
    /// Hides the preloader, stores loggedIn = 1 so Start skips this screen next time, and loads the
    /// chapters scene.
    /// </summary>
    void ContinueToGame()
    {
        AndroidNativeUtility.HidePreloader();

        Debug.Log("Login Complete with referall");
        PlayerPrefs.SetInt("loggedIn", 1);
        PlayerPrefs.Save();

        L_LoadingScreen.resetAndLoad();
        Application.LoadLevel("s2_1_Chapters");
    }

    /// <summary>
    /// Logs in with the same email and password just used to register. Only the first entry of
    /// GRead.chapterCode is sent.
    /// </summary>
    void Login()
    {
        errorLabel.text = "Logging In";
        TweenAlpha.Begin(errorBox, 0.5f, 1f);
        StartCoroutine(hideErrorBoxIn5Seconds());

        WWWForm form = new WWWForm();
        form.AddField("action", "loginUser");
        form.AddField("email", emailInput.value);
        form.AddField("password", passInput.value);
        form.AddField("securecode", "SECURE_CODE_PLACEHOLDER");
        form.AddField("chaptercode", GRead.chapterCode[0]);
        form.AddField("deviceid", GetDeviceId());

        WWW loginC = new WWW(GRead.regURL, form);
        StartCoroutine(WaitForLogin(loginC));
    }

	/// <summary>
	/// Both the register and login forms send this value as deviceid.
	/// </summary>
	public string GetDeviceId(){
        return "unknown1grr";
	}

    IEnumerator WaitForLogin(WWW loginRequest)
    {
        yield return loginRequest;

        if (loginRequest.error == null) {
            SimpleJSON.JSONNode jLogin = SimpleJSON.JSONNode.Parse(loginRequest.text);
            // Indexing a missing key yields an empty or null result here, which the next check
            // treats as a successful login.
            string errorCode = jLogin["data"][0]["name"];
            
            // A non-empty "name" is a numeric error code. Code 9 gets its own message, and every
            // other code shows "Login Failed".
            if (!string.IsNullOrEmpty(errorCode))
            {
                Debug.Log("Error code: " + errorCode);
                int errorNum = int.Parse(errorCode);
                if (errorNum == 9) {
                    AndroidNativeUtility.HidePreloader();
                    errorLabel.text = "User already registered to this device. Please login with registered id";
                    TweenAlpha.Begin(errorBox, 0.25f, 1f);
                    StartCoroutine(hideErrorBoxIn5Seconds());
                } else {
                    AndroidNativeUtility.HidePreloader();
                    errorLabel.text = "Login Failed";
                    TweenAlpha.Begin(errorBox, 0.25f, 1f);
                    StartCoroutine(hideErrorBoxIn5Seconds());
                }

            }
            else
            {
                errorLabel.text = "Loading...";
                TweenAlpha.Begin(errorBox, 0.25f, 1f);
                StartCoroutine(hideErrorBoxIn5Seconds());
                ContinueToGame();
            }
        }
        else
        {
            Debug.Log("Login Failed");
            errorLabel.text = "Please Connect to the internet";
            TweenAlpha.Begin(errorBox, 0.5f, 1f);
            StartCoroutine(hideErrorBoxIn5Seconds());
            AndroidNativeUtility.HidePreloader();
        }
    }
    
    IEnumerator WaitForMail(WWW mailRequest)
    {
        Debug.Log("Waiting For Mail request to complete");
        yield return mailRequest;
        Debug.Log("Request completed");
        if (mailRequest.error != null)
        {
            Debug.Log("ERROR SENDING MAIL:" + mailRequest.error);
        }
    }

    IEnumerator WaitForSMS(WWW smsRequest)
    {
        Debug.Log("Waiting For SMS request to complete");
        yield return smsRequest;
        Debug.Log("Request completed");
        if (smsRequest.error == null)
        {
            Debug.Log("SMS Sent successfully;");
            // A sent SMS sets bErrorFree again. This flag only gates the go-to-game branch of
            // SubmitForm.
            bErrorFree = true;
        }
        else
            Debug.Log("ERROR SENDING SMS:" + smsRequest.error);
    }

    int errorBoxShown; // only the latest message's timer hides the box

    /// <summary>
    /// Each call takes a new token and fades the box only if no newer message has appeared since.
    /// Example: a message at t=0 takes token 1 and another at t=3 takes token 2. At t=5 token 1 no
    /// longer matches 2, so the box stays visible, and the timer holding token 2 fades it at t=8.
    /// </summary>
    IEnumerator hideErrorBoxIn5Seconds()
    {
        int shown = ++errorBoxShown;
        yield return new WaitForSeconds(5f);
        if (shown == errorBoxShown)
            TweenAlpha.Begin(errorBox, 0.5f, 0f);
    }
}
