/*
 * Declares a partial class whose public parameterless constructor performs no setup of its own.
 */
using UnityEngine;

public partial class G_QuestionBank {

	public G_QuestionBank() {

	}
}
