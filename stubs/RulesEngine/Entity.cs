// Stand-in for the rules engine's BravoNor.Engine.Entity: a numbered game object (hero, card, lane) made of components.
using System;
using System.Collections.Generic;
using BravoNor.Engine.Components;
using BravoNor.Game;

namespace BravoNor.Engine
{
    public class Entity
    {
        private readonly Dictionary<Type, Component> Components = new Dictionary<Type, Component>();

        public Entity(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }

        public bool HasComponent<T>() where T : Component
        {
            return Components.ContainsKey(typeof(T));
        }

        public T GetComponent<T>() where T : Component
        {
            Component component;
            return Components.TryGetValue(typeof(T), out component) ? (T)component : null;
        }

        public T AddComponent<T>(T component) where T : Component
        {
            Components[typeof(T)] = component;
            return component;
        }

        public void RemoveComponent<T>() where T : Component
        {
            Components.Remove(typeof(T));
        }

        public override string ToString()
        {
            Card card = GetComponent<Card>();
            return card != null ? "Card#" + Id + "(" + card.Guid + ")" : (HasComponent<Player>() ? "Player#" + Id : "Entity#" + Id);
        }
    }
}
