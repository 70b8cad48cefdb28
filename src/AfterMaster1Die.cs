/*
 * An animator state behaviour with no members, overriding no callbacks.
 */
using UnityEngine;

public class AfterMaster1Die:StateMachineBehaviour{

}
