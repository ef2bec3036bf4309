using UnityEngine;

/**
* A modal controller for research purchase 
*/
public class ResearchModal : Modal
{
}
