// Stand-in for the ex2D sprite library: sprites the scripts switch on and off. Nothing is drawn.
using UnityEngine;

public class exSprite : MonoBehaviour
{
}

public class exSpriteFont : MonoBehaviour
{
}
