/*
 * Holds one input event's type, UI flag, count and two rays.
 */
using UnityEngine;

public class InputData
{
    public InputMgr.eINPUT_EVENT input_event;
    public bool input_ui;
    public int input_count;
    public Ray input_ray_1;
    public Ray input_ray_2;
}
