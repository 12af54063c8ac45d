using UnityEngine;

[RequireComponent (typeof (Sprite2D))]	// Обеспечиваем подцепление необходимых компонент к объекту.
public class AnimationCaders : MonoBehaviour {
	
	public Vector2 texSize = new Vector2(512, 512);	// Размер текстуры анимации.
	public int cadersNumber = 1;	// Количество кадров в текстурке анимации.
	public int cadersPadding = 2;	// Размер расстояния между кадрами на текстурере анимации в пикселях.
	public int speed = 10;	// Скорость анимации (чем больше, тем быстрее).
	
	private Rect firstTexCoords;	// Координаты текстуры спрайта, которые будут для первого кадра анимации.
	private float currFloat;	// Вещественная переменная для анимации. Она названа currFloat, потому что Current index is float type (Текущий индекс - вещественного типа).
	private Sprite2D spr;	// Ссылка на спрайт.
	
	// Инициализация некоторых переменных.
	void Start () 
	{
		print ("Animation start!");
		// Получаем компонент Sprite2D, и записываем нужные текстурные координаты (для первого кадра).
		spr = gameObject.GetComponent <Sprite2D> ();
		if (spr != null)
		{
			firstTexCoords = spr.TextureCoords;
			print (spr.name);
		}
		else
			print ("no sprite2D!");
	}

	// Производим кадры анимации.
	void Update () 
	{
		if (spr != null)
		{
			int intCurr;	// Это переменная типа int для инициализации кадра анимации. 

			intCurr = (int)currFloat;	// Приводим.
			// Frames are laid out left to right, then in rows; with 512 width and 128 sprite width
			// there are 4 per row, so frame 6 is row 1, column 2.
			int cadersInLine = (int) (texSize.x / spr.Size.x); // Сколько кадров в строке анимации?
			// A sprite wider than texSize.x makes this zero and the division throws.
			int numOfLines = intCurr / cadersInLine;	// Номер строки в текстурке, где будет расположен нужный кадр анимации. Нумерация начинается с нуля.
			int indexInLine = intCurr - cadersInLine * numOfLines;	// Номер кадра в строке, который нам нужен.

			// Перерасчет координат для очередного кадра анимации.
			float newTexX = firstTexCoords.x + indexInLine * (spr.Size.x + cadersPadding);	
			// Rows advance by increasing y from the first frame's coordinates, with the padding
			// between frames.
			float newTexY = firstTexCoords.y + numOfLines * (spr.Size.y + cadersPadding);
			float newTexW = firstTexCoords.width;
			float newTexH = firstTexCoords.height;

			spr.TextureCoords = new Rect (newTexX, newTexY, newTexW, newTexH);	// Устанавливаем новые координаты.
			spr.UpdateMesh ();
			
			currFloat += speed * Time.deltaTime;	// Продвигаем анимацию с учётом времени кадра.
			// Wraps to frame 0 rather than carrying the leftover fraction.
			if (currFloat >= cadersNumber)
				currFloat = 0f;
		}
	}
}
