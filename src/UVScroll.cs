using UnityEngine;

public class UVScroll : MonoBehaviour {

[SerializeField]
private Renderer ren;
[SerializeField]
private float speed;
Vector2 offset = new Vector2(0,0);

void Start () {
}

// Update is called once per frame
void Update () {
Scroll ();
}

private void Scroll()
{
offset.x += Time.deltaTime * speed;
// Wrapped past 1 so the offset stays in a small range instead of growing forever.
if (offset.x > 1)
offset.x -= 1;
ren.material.SetTextureOffset("_MainTex", offset);
}

}
