/*
 * Base holding entry types, collider, owning plant, parent node and an OnRemove callback;
 * RemoveRoot is an empty virtual hook.
 */
using System;
using UnityEngine;

public class Nodo : MonoBehaviour
{
    public GridTypes[] entriesType;
    public Collider2D m_Collider2D;
    public PlantsController m_PlantsController;
    public Nodo m_Parent;
    public int m_WhereIsParent;
    public Action<bool> OnRemove;
    
    public virtual void RemoveRoot(bool first)
    {
        
    }
}
