using System;
using UnityEngine;

public class BackgroundsFollow : MonoBehaviour
{
	private GameObject player;

	private float yDist;

	private void Start()
	{
		player = GameObject.Find("anim");
		yDist = -2f;
		float num = -0.23f;
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObject = new GameObject();
			float num2 = 0f;
			for (int j = 0; j < 6; j++)
			{
				int num3 = UnityEngine.Random.Range(1, 10);
				GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Glitch/glitchGrid" + num3));
				UnityEngine.Object.Destroy(gameObject2.GetComponent<GlitchPiece>());
				gameObject2.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
				gameObject2.transform.position = gameObject.transform.position + new Vector3(num + num2, 0f, 0f);
				num2 += 0.19f + (float)UnityEngine.Random.Range(-4, 4) * 0.01f;
				gameObject2.transform.parent = gameObject.transform;
				foreach (Transform item in gameObject2.transform)
				{
					Transform transform = item;
					tk2dAnimatedSprite component = transform.GetComponent<tk2dAnimatedSprite>();
					int num4 = UnityEngine.Random.Range(5, 8);
					string text = num4.ToString();
					string text2 = "glitch" + text + "Anim";
					if (component.GetClipByName(text2) != null)
					{
						component.PlayFromFrame(text2, UnityEngine.Random.Range(1, 14));
					}
					float a = 0.2f;
					component.color = new Color(1f, 1f, 1f, a);
				}
			}
			gameObject.transform.Translate(new Vector3(0f, (float)i * yDist + (float)UnityEngine.Random.Range(-9, 9) * 0.01f, 35f));
			gameObject.transform.localScale = new Vector3(30f, 30f, 10f);
			gameObject.AddComponent<BackgroundOne>();
			gameObject.GetComponent<BackgroundOne>().SetupBackOne(player, i, yDist);
			Globe.cloudStack.Add(gameObject);
		}
		float a2 = 0.45f;
		float num5 = 29f;
		for (int l = 0; l < 12; l++)
		{
			for (int m = 0; m < 2; m++)
			{
				GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("wallPatternColor"));
				gameObject3.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, a2);
				gameObject3.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
				gameObject3.transform.position = new Vector3(-10f + (float)l * 3.388f, -35f + num5 * (float)m, 44f);
				gameObject3.AddComponent<Wallpaper>();
				gameObject3.GetComponent<Wallpaper>().SetUp(0f, -num5 * 2f, 35f, false, -0.07f);
			}
		}
		float a3 = 0.2f;
		float num6 = -19f;
		int num7 = 10;
		float num8 = 8f * 10f;
		int num9 = 11;
		float num10 = num6;
		float num11 = 9.372f;
		float num12 = num8;
		float num13 = -num11;
		for (int n = 0; n < num9; n++)
		{
			for (int num14 = 0; num14 < num7; num14++)
			{
				GameObject gameObject4 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("wallPattern1"));
				gameObject4.transform.position = new Vector3(num10, num12, 25f);
				gameObject4.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, a3);
				gameObject4.transform.localScale = new Vector3(0.655022f, 0.655022f, 1f);
				gameObject4.AddComponent<Wallpaper>();
				gameObject4.GetComponent<Wallpaper>().SetUp(0f, num13 * (float)num9, 55f, false, -0.09f);
				num10 += num11;
			}
			num10 = num6;
			num12 += num13;
		}
	}
}
