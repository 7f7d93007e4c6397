/*
 * Keeps the last capacity items pushed, oldest first: pushing onto a full stack drops the oldest.
 */
using System.Collections.Generic;

public class RollingStack<T>
{
	private List<T> _items = new List<T>();
	private int _capacity;

	public RollingStack(int capacity)
	{
		_capacity = capacity;
	}

	public int Count { get { return _items.Count; } }

	public T this[int index] { get { return _items[index]; } }

	public void Push(T item)
	{
		_items.Add(item);
		Trim();
	}

	public void SetCapacity(int capacity)
	{
		_capacity = capacity;
		Trim();
	}

	private void Trim()
	{
		while (_items.Count > _capacity)
		{
			_items.RemoveAt(0);
		}
	}
}
