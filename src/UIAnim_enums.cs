using UnityEngine;

public class UIAnim_enums  {

}
