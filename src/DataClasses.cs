/*
 * Declares the empty class DATACLASSES, which has no members.
 */
using UnityEngine;



public class DATACLASSES
{
}
