using UnityEngine;


public class Utility_Bug_Report : MonoBehaviour {
	/// <summary>
	/// Opens the bug report web form in the default browser.
	/// </summary>
	public virtual void ReportBug() {
		Application.OpenURL ("https://docs.google.com/forms/d/FORM_ID_PLACEHOLDER/viewform?usp=send_form");
	}// END of ReportBug function
}// END of Utility_Bug_Report class
