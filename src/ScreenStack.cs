/*
 * Stack of screen requests, kept in a list whose last element is the top. Peek and pop return null
 * on an empty stack instead of throwing, while FindScreen and Remove can reach any position.
 */
using System.Collections.Generic;

namespace BravoNor
{
  public class ScreenStack
  {
    private readonly List<ScreenRequest> Screens = new List<ScreenRequest>();

    public int Count
    {
      get
      {
        return Screens.Count;
      }
    }

    public void Push(ScreenRequest screen)
    {
      Screens.Add(screen);
    }

    /// <summary>
    /// Returns the entry just below the top: with [A, B, C] it gives B; with zero or one entry it
    /// gives null.
    /// </summary>
    public ScreenRequest GetPreviousScreen()
    {
      if (Screens.Count <= 1)
      {
        return null;
      }
      return Screens[Screens.Count - 2];
    }

    public ScreenRequest TryPeekScreenStack()
    {
      if (Screens.Count <= 0)
      {
        return null;
      }
      return Screens[Screens.Count - 1];
    }

    public ScreenRequest TryPopScreenStack()
    {
      if(Screens.Count <= 0)
      {
        return null;
      }
      ScreenRequest result = Screens[Screens.Count - 1];
      Screens.RemoveAt(Screens.Count - 1);
      return result;
    }

    public ScreenRequest FindScreen(string screenName)
    {
      foreach(ScreenRequest request in Screens)
      {
        if(request.Name == screenName)
        {
          return request;
        }
      }
      return null;
    }

    /// <summary>
    /// Pops until the named screen is on top and returns the popped screens, top first, leaving the
    /// target in place. With [A, B, C], PopTo("A") returns [C, B]; if the name is absent, the stack
    /// empties.
    /// </summary>
    public List<ScreenRequest> PopTo(string screenName)
    {
      List<ScreenRequest> result = new List<ScreenRequest>();
      while(Screens.Count > 0)
      {
        ScreenRequest current = TryPeekScreenStack();
        if(current == null || current.Name == screenName)
        {
          break;
        }
        TryPopScreenStack();
        result.Add(current);
      }
      return result;
    }

    /// <summary>
    /// Pops at most numToPop entries, top first; zero or a negative count returns an empty list and
    /// leaves the stack unchanged.
    /// </summary>
    public List<ScreenRequest> PopCount(int numToPop)
    {
      List<ScreenRequest> result = new List<ScreenRequest>();
      while(Screens.Count > 0 && result.Count < numToPop)
      {
        ScreenRequest request = TryPopScreenStack();
        if(request == null)
        {
          break;
        }
        result.Add(request);
      }
      return result;
    }

    /// <summary>
    /// List.Remove drops only the first match, counted from the bottom of the stack.
    /// </summary>
    public void Remove(ScreenRequest screen)
    {
      Screens.Remove(screen);
    }
  }
}
