/*
 * Empty component with no members.
 */
using UnityEngine;

public class plarform_base : MonoBehaviour
{



}
