using TMPro;
using UnityEngine;

// Shows the selected values of two TMP Dropdowns when the button is clicked.
public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text = null;
    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder = null;
    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder = null;

    public void OnButtonClick()
    {
        // Only the placeholder dropdown can report -1, and -1 means nothing has been chosen yet.
        text.text = dropdownWithPlaceholder.value > -1 ? "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value : "Error: Please make a selection";
    }
}
