/*
 * Declares no members, so implementing it only marks a type.
 */
using UnityEngine;

public interface ICrosshair
{

}
