/*
 * Declares an empty Unity component that has no fields or behaviour.
 */
using UnityEngine;
public class CallJavaCode : MonoBehaviour {


}
