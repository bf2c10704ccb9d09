/*
 * Base for on-screen buttons driven by touch or mouse, live only in one game state and one control
 * method. Update tests the pointer against a box built in Awake and moves ButtonState between
 * unpressed and pressed. Pointer positions are scaled to the tk2d camera's native resolution
 * first. Game-state and control-change events switch the button between disabled and unpressed,
 * and subclasses react through the virtual hooks that SetButtonState calls.
 */
using UnityEngine;

public class UIButton_basic : MonoBehaviour {

    public GameStates ButtonActiveState;
    private AABB_center _collision;
    public float ButtonWidth;
    public float ButtonHeight;
    public ControlMethods ControlMethod;
    public ButtonStates ButtonState;
    private float _xfactor;
    private float _yfactor;
    private tk2dCamera camtwod;

    void Awake()
    {
        // The box is built once from the position at Awake, so moving the button later leaves the
        // hit area where it was.
        _collision = new AABB_center(ButtonWidth, 0, ButtonHeight, 0, transform.position.x, transform.position.y);
        // Needs an object tagged UICamera that carries a tk2dCamera, whose native resolution sets
        // the touch scaling.
        GameObject cam =GameObject.FindGameObjectWithTag("UICamera");
        camtwod = cam.GetComponent<tk2dCamera>();
    }


    void SetFactors()
    {
        // Ratio of native to real pixels. Native width 640 on a 1280-wide screen gives 0.5, so a
        // touch at x = 1000 maps to 500. The cast avoids integer division.
        _xfactor = ((float) camtwod.nativeResolutionWidth/Screen.width);
        _yfactor = ((float) camtwod.nativeResolutionHeight/Screen.height);


    }

     

    void Start()
    {
        SetFactors();


        // Every button starts hidden and becomes unpressed only once an event finds both a
        // matching state and a matching control method.
        SetButtonState(ButtonStates.disabled);
    }

    void OnEnable()
    {
    // These subscriptions pair with the removals in OnDisable, so an inactive button ignores
    // events.
    events.OnGameStateChanging += EventsOnOnGameStateChanging;
        events.OnChangingControls += EventsOnOnChangingControls;
    }



    void EventsOnOnChangingControls(ControlMethods newControl)
    {
        // Factors are recomputed on each event, so a changed screen size is used for the next
        // touch.
        SetFactors();
      SetButtonActivationState(StateManager.CurrentGameState);
    }




    void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        SetFactors();
        SetButtonActivationState(stateUpdate);

    }






   void SetButtonActivationState(GameStates update)
   {
       // Only a match on both game state and control method makes the button usable, and anything
       // else disables it.
       if (update==ButtonActiveState)
       {
           if (ControlMethod==input_master.ControlMethod)
           {
               // A button that is already unpressed or pressed is left alone, so an event during a
               // press does not reset it.
               if (ButtonState!=ButtonStates.disabled)
               {
                   return;
               }

               SetButtonState(ButtonStates.unpressed);
           }
           else
           {                if (ButtonState==ButtonStates.disabled)
               {
                   return;
               }
               SetButtonState(ButtonStates.disabled);
           }
       }
    else
       {
           // Already-disabled buttons return early, so HideButton is not called again.
           if (ButtonState==ButtonStates.disabled)
           {
               return;
           }


           SetButtonState(ButtonStates.disabled);
       }
}





    void OnDisable()
    {
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
        events.OnChangingControls -= EventsOnOnChangingControls;
    }



    void Update ()
    {

        // The activation rule is checked again every frame, so input is ignored here even without
        // an event.
        if (ControlMethod!=input_master.ControlMethod)
        {
            return;
        }


        if (StateManager.CurrentGameState!=ButtonActiveState)
        {
            return;
        }


        if (Input.touches.Length>0)
        {
            
            for (int i = 0; i < Input.touches.Length; i++)
            {

                // Only Began and Moved touches count, and Stationary or Ended touches leave the
                // state as it is. Touches are handled in order, so a later touch outside the box
                // can release what an earlier touch pressed in the same frame.
                if ((Input.touches[i].phase==TouchPhase.Began)||(Input.touches[i].phase == TouchPhase.Moved))
                {



                    Vector3 t= ScreenToUISpace(Input.touches[i].position);


                    if (_collision.IsPointContained(t.x, t.y))
                    {

                        // Pressing happens only from unpressed, so a disabled button can't be
                        // pressed and the action fires once per press, not every frame.
                        if (ButtonState==ButtonStates.unpressed)
                        {
                            SetButtonState(ButtonStates.pressed);
                        }

                    }

                    else
                    {
                        if (ButtonState==ButtonStates.pressed)
                        {
                            SetButtonState(ButtonStates.unpressed);
                        }
                    }





                }




            }
            



        }
        else if (!Input.GetMouseButton(0))
        {
            // With no touches and no mouse button held, a pressed button is released.
            if (ButtonState==ButtonStates.pressed)
            {
                SetButtonState(ButtonStates.unpressed);
            }
        }



        // The mouse path runs every frame after the touch path, so when button 0 is up it releases
        // a pressed button, including one pressed by a touch.
        if (Input.GetMouseButton(0))
        {

            Vector3 t= ScreenToUISpace(Input.mousePosition);

            if (_collision.IsPointContained(t.x, t.y))
            {

                if (ButtonState==ButtonStates.unpressed)
                {
                    SetButtonState(ButtonStates.pressed);
                }

            }

            else
            {
                if (ButtonState==ButtonStates.pressed)
                {
                    SetButtonState(ButtonStates.unpressed);
                }
            }




        }
        else
        {
            if (ButtonState==ButtonStates.pressed)
            {
                SetButtonState(ButtonStates.unpressed);
            }
        }



    }



    public virtual void SetButtonState(ButtonStates RequestedState)
    {
        // The action runs before ButtonState becomes pressed, so an override of CallButtonAction
        // still sees the old state. The requested values are distinct, so at most one branch runs
        // per call.
        if (RequestedState == ButtonStates.pressed)
        {
            CallButtonAction();
            ButtonState = ButtonStates.pressed;
            EnableButton();

        }


        if (RequestedState == ButtonStates.unpressed)
        {
            ButtonState = ButtonStates.unpressed;
            DisableButton();
        }

        if (RequestedState == ButtonStates.disabled)
        {
            ButtonState = ButtonStates.disabled;
            HideButton();
        }





     }




    /// <summary>
    /// Subclass hooks: EnableButton runs on pressed, DisableButton on unpressed, CallButtonAction
    /// on each press and HideButton on disabled. The base versions do nothing.
    /// </summary>
    public virtual void EnableButton()
    {


    }



public virtual void DisableButton()
    {


    }


public virtual void CallButtonAction()
    {


    }


public virtual void HideButton()
    {

    }






    /// <summary>
    /// Sets unpressed directly, skipping the activation checks and without calling
    /// CallButtonAction.
    /// </summary>
    public void SetStartButton()
    {
        ButtonState = ButtonStates.unpressed;
        DisableButton();
    }


    private Vector3 ScreenToUISpace(Vector3 pos)
    {
        // Only x and y are scaled, and z passes through unchanged.
        pos.x *= _xfactor;
        pos.y *= _yfactor;

        return (pos);


    }



}
