/*
 * A pool of copies of a prefab kept as children of a parent; the constructor makes count copies
 * ready, hidden. SetElementCount shows the first count copies, making more when it needs them, and
 * hides the rest for later use; the indexer gives the component T of a copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChildPool<T> where T : Component
{
	private Transform _parent;
	private GameObject _prefab;
	private List<T> _elements = new List<T>();
	private int _elementCount;

	public ChildPool(Transform parent, GameObject prefab, int count)
	{
		_parent = parent;
		_prefab = prefab;
		SetElementCount(count);
		SetElementCount(0);
	}

	public int ElementCount { get { return _elementCount; } }

	public T this[int index] { get { return _elements[index]; } }

	public void SetElementCount(int count)
	{
		while (_elements.Count < count)
		{
			GameObject element = Object.Instantiate(_prefab);
			element.transform.parent = _parent;
			element.transform.localPosition = _prefab.transform.localPosition;
			_elements.Add(element.GetComponent<T>());
		}

		for (int i = 0; i < _elements.Count; i++)
		{
			_elements[i].gameObject.SetActive(i < count);
		}

		_elementCount = count;
	}
}
