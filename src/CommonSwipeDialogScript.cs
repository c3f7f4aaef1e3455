using System;
using UnityEngine;

//Класс для "меню свайпа" (простой и эффективный)
public class CommonSwipeDialogScript : MonoBehaviour 
{
	//Размер движения дотов
	private float					MoveSize;
	//Скорость свайпа
    protected float                 SwipeScale = 0.15f;
	//Индикатор страниц (доты)
	public GameObject				PageIndicator;
	//Объект, содержащий в себе все обьекты, которым нужно свайпать
    public GameObject               FiledsBlock;
	//Область для свайпа - какой-то статик спрайт
    public GameObject               TouchArea;
	//Сдвиг завершен - активировать доты
    public bool                     MovingComplete;
	//Текущая страница
    protected int                   CurrentPage;
	//Невижимая полосочка, используется для перехода страницы
    protected GameObject            Line;
	//Флаг сдвига
	protected bool                  ChangePage;
	//Флаг завершения сдвига
	protected bool                  CompleteSlide;
	//Флаг (плохо сделанный) направления сдвига
	protected bool                  inRightDirection;
	//Дефолтная позиция FiledsBlock (корневой)
	protected Vector3               DefaultPosition;
	//Текущая позиция
	protected Vector3               Position;
	//Последняя позиция во время свайпа (необходима для подсчета нажатия с определенным сдвигом)
    protected Vector3               LastPosition;
	//Позиция начала свашпа (для подсчета нажатия)
    protected Vector3               BeginTapPosition;
	//Класс для обработки заданий
    protected Stuff                 StuffInstance;
	//Количество страниц
	protected int					NumberOfPages;

	
	//Метод, который переопределяется в каждом наследнике
	//В нем необходимо инициализировать размеры доков и все что нужно везде, где нужно
	public virtual void PrepareContent()
	{
		
	}
	
	//Переход на страницу через нажатие по доку
    public void MessageFromDot(int Index)
    {
		//Если нажата текущая страниц - ничего не делаем
        if(CurrentPage == Index)
            return;
                               
        // A tap on the current page returns before this sound, so only a real page change plays
        // it.
        GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(25);
		
		//Определяем направление
        if (CurrentPage < Index)
            inRightDirection = true;
        else
            inRightDirection = false;

        CurrentPage = Index;
        PageIndicator.GetComponent<PageIndicatorScript>().ChangeIndex(Index);    
        ChangePage = true;
    }
	
	//Инициализируем класс дотов
	public void Init()
	{
		StuffInstance = new Stuff();
		// NumberOfPages must be set before this is called, since the indicator is built from it.
		PageIndicator.GetComponent<PageIndicatorScript>().NumberOfPages = NumberOfPages;
        PageIndicator.GetComponent<PageIndicatorScript>().Init();
        PageIndicator.GetComponent<PageIndicatorScript>().Activate(false);
	}
	
	//Вызывается перед тем как включить объект
    public void Apear()
    {
        PageIndicator.GetComponent<PageIndicatorScript>().ChangeIndex(0);
    }
    
	//Метод вызывается когда нужно свернуть меню
    public virtual void Hide()
    {
        gameObject.SetActive(false);
        
        PageIndicator.GetComponent<PageIndicatorScript>().Activate(false);
    }
    
	//Перерисовка объекта
    public void Update()
    {
        //Сдвиг закончен - в начальную позицию и активация дотов в новом положении
        if(MovingComplete == true)
        {
            // Whatever position the block has when MovingComplete is set becomes the new resting
            // position, and the page resets to 0.
            DefaultPosition = FiledsBlock.transform.position;
            Position = DefaultPosition;
            MovingComplete = false;
            ChangePage = false;
            CompleteSlide = false;
            FiledsBlock.transform.position = Position;
            PageIndicator.GetComponent<PageIndicatorScript>().ChangeIndex(0);
            CurrentPage = 0;
            
            PageIndicator.GetComponent<PageIndicatorScript>().Activate(true);
        }
        
        if(ChangePage == true)
        {  
            // A page change slides the block off screen, then the sign of x is flipped so it comes
            // back in from the other side.
            if (inRightDirection == true)
            {
                Position.x -= Camera.main.orthographicSize * SwipeScale;
                
                // Off screen means past half the orthographic size plus the width of Line's
                // sprite.
                if(Position.x <= (-Camera.main.orthographicSize / 2) - Line.GetComponent<SpriteRenderer>().sprite.bounds.size.x)
                {
                    CompleteSlide = true; 
                    ChangePage = false;
                    Position.x = - Position.x;
                }
            }
            else
            {
                Position.x += Camera.main.orthographicSize * SwipeScale;
                
                if(Position.x >= (Camera.main.orthographicSize / 2) + Line.GetComponent<SpriteRenderer>().sprite.bounds.size.x)
                {
                    CompleteSlide = true; 
                    ChangePage = false;
                    Position.x = - Position.x;
                }
            }   
            
            FiledsBlock.transform.position = Position;
        }
        
        // The second phase keeps moving the same way until the block reaches the default position,
        // then snaps to it.
        if(CompleteSlide == true)
        {
            if (inRightDirection == true)
            {
                Position.x -= Camera.main.orthographicSize * SwipeScale;
                if(Position.x <= DefaultPosition.x)
                {
                    CompleteSlide = false; 
                    Position = DefaultPosition;
                }
            }
            else
            {
                Position.x += Camera.main.orthographicSize * SwipeScale;
                if(Position.x >= DefaultPosition.x)
                {
                    CompleteSlide = false; 
                    Position = DefaultPosition;
                }
            }   
            
            FiledsBlock.transform.position = Position;
        }
        
        // Touch state is polled every frame, even during a slide.
        StuffInstance.TouchProcessing(true);
        
        if(StuffInstance.TapTrigger == true && Stuff.PointInObject(StuffInstance.TouchPosition, TouchArea, true))    
        {
            StuffInstance.OnObject = true;
            LastPosition = StuffInstance.TouchPosition; 
            BeginTapPosition = LastPosition;
        }
        
        if(StuffInstance.TapBegin == true || StuffInstance.TapEnd == true)
        {
            if(StuffInstance.OnObject == true) //Просто Tap да и только - сдвиг всех объектов
            {
                // While dragging, the block follows the finger by the change since the last frame.
                Position.x -= LastPosition.x - StuffInstance.TouchPosition.x;
                LastPosition = StuffInstance.TouchPosition;
                FiledsBlock.transform.position = Position;
            }
            
            //Если "Tap" последний - определяем направление свайпа
            if(StuffInstance.TapEnd == true && Stuff.PointInObject(StuffInstance.TouchPosition, TouchArea, true))    
            {                
                // A swipe counts only when it travels more than a fifth of the orthographic size;
                // left goes to the next page, right to the previous, within the page range.
                if(Mathf.Abs(BeginTapPosition.x - LastPosition.x) > Camera.main.orthographicSize / 5)
                {
                    if (LastPosition.x < BeginTapPosition.x && CurrentPage < (NumberOfPages - 1))
                        MessageFromDot(CurrentPage + 1);
                    
                    if (LastPosition.x > BeginTapPosition.x && CurrentPage > 0)
                        MessageFromDot(CurrentPage - 1);
                }
                
                // TapEnd is cleared here so the fallback below runs only for a release outside the
                // touch area.
                StuffInstance.TapEnd = false;
                
                // Without a page change the block snaps back to its resting position.
                if(ChangePage == false)
                {
                    Position = DefaultPosition;
                    FiledsBlock.transform.position = Position;
                }
            }
            
            if(StuffInstance.TapEnd == true)
            {
                StuffInstance.TapEnd = false;
                // Resends the current page so the indicator stays in place, then snaps back.
                MessageFromDot(CurrentPage);
                
                Position = DefaultPosition;
                FiledsBlock.transform.position = Position;
            }
        }
    }
}
