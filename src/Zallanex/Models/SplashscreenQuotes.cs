/*
 * Supplies a random loading-screen line from one of three fixed lists. The list is chosen by
 * whether the game, a room or the map is loading.
 */
using UnityEngine;

namespace Zallanex.Models
{
  public class SplashscreenQuotes
  {
    private string[] gameLoading = new []
    {
      "Обновляем текстуры. Раскрашиваем мир.",
      "Переписываем коды. Устраняем баги.",
      "Загружаем квесты. Обновляем гардероб.",
      "Пересчитываем баланс. Обновляем магазины.",
      "Тренируем чирлидеров. Готовимся к матчу.",
      "Печем пирожные. Расставляем столики.",
      "Обновляем гардероб. Убираем Ледовую Арену.",
    };

    private string[] roomLoading = new []
    {
      "Переодеваем персонажей. Заливаем лед.",
      "Расставляем мебель. Вытираем пыль.",
      "Складываем одежду в шкаф. Подметаем пол.",
      "Читаем смски. Составляем планы на вечер.",
      "Ищем расческу. Собираем носки.",
      "Включаем свет. Проветриваем комнату."
    };

    private string[] mapLoading = new []
    {
      "Достраиваем дома. Открываем магазины.",
      "Настраиваем хорошую погоду.",
      "Расставляем светофоры. Заправляем машины.",
      "Красим лавочки. Высаживаем цветы.",
      "Садим деревья. Разгоняем облака."
    };


    public SplashscreenQuotes()
    {
    }

    /// <summary>
    /// Each call draws independently, so the same line can repeat.
    /// </summary>
    public string GetNextGameLoadingQuote()
    {
      return GetRandomString_(gameLoading);
    }

    public string GetNextRoomLoadingQuote()
    {
      return GetRandomString_(roomLoading);
    }

    public string GetNextMapLoadingQuote()
    {
      return GetRandomString_(mapLoading);
    }

    /// <summary>
    /// UnityEngine.Random.Range with int bounds excludes the upper bound, so the index runs from 0
    /// to Length-1; for the six room lines it picks 0 to 5. An empty array returns an empty string
    /// instead of being indexed.
    /// </summary>
    private string GetRandomString_(string[] array)
    {
      if (array.Length == 0)
        return string.Empty;

      return array[UnityEngine.Random.Range(0, array.Length)];
    }
  }
}
