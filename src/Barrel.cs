/*
 * Declares Barrel as an Anvil subtype with no added members.
 */
using UnityEngine;

public class Barrel : Anvil 
{

}
