/*
 * Picks the Image's sprite each frame from the time since level load, looping through the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class ULSpriteSheet : MonoBehaviour
{
	private Image m_image;
	public Sprite[] sprites;
	public int startFrame;
	public float FPS = 10; //帧率
	
	
	void Start ()
	{
		m_image = GetComponent<Image>();
	}
	
	void Update()
	{
		if(m_image == null || FPS <= 0 || sprites == null || sprites.Length == 0)
		{
			return;
		}
		
		int frame = (int)(Time.timeSinceLevelLoad * FPS) + startFrame;
		frame = frame%sprites.Length;
		// Modulo keeps the sign of a negative value, so -1 % 4 gives -1, which is shifted to 3.
		if(frame < 0)
		{
			frame += sprites.Length;
		}
		m_image.sprite = sprites[frame];
	} 
    
}
