/*
 * Shows the given time value as plain text on the counter label.
 */
using UnityEngine;

public class UIPanel_PayShade : UIPanelBase {
    public UILabel counter;


    public void time_counter(float time) {
        counter.text = ""+ time;
    }
}
