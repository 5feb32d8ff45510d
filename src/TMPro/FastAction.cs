/*
 * Provides callback lists for zero to three arguments that call their delegates in the order they
 * were added. A linked list keeps that order, and a dictionary from each delegate to its node lets
 * Add skip duplicates and lets Remove unlink without scanning. The four classes differ only in
 * their argument count.
 */
using System;
using System.Collections.Generic;

namespace TMPro
{
  public class FastAction
  {
    LinkedList<Action> delegates = new LinkedList<Action>();

    /// <summary>
    /// Keys use delegate equality, so adding an equal delegate again is ignored, and a null
    /// delegate makes the dictionary throw ArgumentNullException.
    /// </summary>
    Dictionary<Action, LinkedListNode<Action>> lookup = new Dictionary<Action, LinkedListNode<Action>>();

    public void Add(Action rhs)
    {
      if (lookup.ContainsKey(rhs))
        return;
      // AddLast returns the new node, which is stored so Remove can unlink it in constant time.
      lookup[rhs] = delegates.AddLast(rhs);
    }

    public void Remove(Action rhs)
    {
      LinkedListNode<Action> node;
      // Removing a delegate that was never added does nothing.
      if (lookup.TryGetValue(rhs, out node))
      {
        lookup.Remove(rhs);
        delegates.Remove(node);
      }
    }

    public void Call()
    {
      var node = delegates.First;
      // Callbacks run in insertion order, each with the same arguments, and an exception from one
      // stops the rest.
      while (node != null)
      {
        node.Value();
        node = node.Next;
      }
    }
  }

  public class FastAction<A>
  {
    LinkedList<Action<A>> delegates = new LinkedList<Action<A>>();

    Dictionary<Action<A>, LinkedListNode<Action<A>>> lookup = new Dictionary<Action<A>, LinkedListNode<Action<A>>>();

    public void Add(Action<A> rhs)
    {
      if (lookup.ContainsKey(rhs))
        return;
      // Add and Remove work the same way in every generic version.
      lookup[rhs] = delegates.AddLast(rhs);
    }

    public void Remove(Action<A> rhs)
    {
      LinkedListNode<Action<A>> node;
      if (lookup.TryGetValue(rhs, out node))
      {
        lookup.Remove(rhs);
        delegates.Remove(node);
      }
    }

    public void Call(A a)
    {
      var node = delegates.First;
      while (node != null)
      {
        // The single argument is passed unchanged to each callback in turn.
        node.Value(a);
        node = node.Next;
      }
    }
  }

  public class FastAction<A, B>
  {
    LinkedList<Action<A, B>> delegates = new LinkedList<Action<A, B>>();

    Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>> lookup = new Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>>();

    public void Add(Action<A, B> rhs)
    {
      if (lookup.ContainsKey(rhs))
        return;
      lookup[rhs] = delegates.AddLast(rhs);
    }

    public void Remove(Action<A, B> rhs)
    {
      LinkedListNode<Action<A, B>> node;
      if (lookup.TryGetValue(rhs, out node))
      {
        lookup.Remove(rhs);
        delegates.Remove(node);
      }
    }

    public void Call(A a, B b)
    {
      var node = delegates.First;
      while (node != null)
      {
        node.Value(a, b);
        node = node.Next;
      }
    }
  }

  public class FastAction<A, B, C>
  {
    LinkedList<Action<A, B, C>> delegates = new LinkedList<Action<A, B, C>>();

    Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>> lookup = new Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>>();

    public void Add(Action<A, B, C> rhs)
    {
      if (lookup.ContainsKey(rhs))
        return;
      lookup[rhs] = delegates.AddLast(rhs);
    }

    public void Remove(Action<A, B, C> rhs)
    {
      LinkedListNode<Action<A, B, C>> node;
      if (lookup.TryGetValue(rhs, out node))
      {
        lookup.Remove(rhs);
        delegates.Remove(node);
      }
    }

    public void Call(A a, B b, C c)
    {
      var node = delegates.First;
      while (node != null)
      {
        node.Value(a, b, c);
        node = node.Next;
      }
    }
  }
}
