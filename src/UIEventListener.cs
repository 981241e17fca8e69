using UnityEngine;

/// <summary>
/// High-end входящий ивент. Рассчитан на обработку через listener на сцене, которые выполняют тот
/// же интерфейс, что и UIWidget.
/// </summary>
public interface UIEventListener {
    /// <summary>
    /// Listeners are checked in this order value when touches are dispatched.
    /// </summary>
    int     order {
        get;
    }

    /// <summary>
    /// Выделен отдельно для устранения повтора вычислений. 
    /// Казалось бы, что эго просто контайнер для изоляции. 
    /// Но там еще могут выполняться единичные проверки вне общего цикла.
    /// </summary>
    bool    Contains(Ray ray);

    /// <summary>
    /// Пытается передать данные. Получать - нет.
    /// Игнорируем результат. Он нужен только чтобы ивент мог взаимодействовать с ОС:
    /// запускать камеру, или заставить приложение закрыться.
    /// <br>Либо ивент передается между формально классами, и их заставляют взаимодействовать друг с другом</br>
    /// </summary>
    bool    SetEvent(UITouch touch);
}
