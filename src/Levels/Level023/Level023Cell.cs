/*
 * Each cell holds one element transform and passes clicks to the controller, which selects,
 * deselects or swaps. A swap shrinks and spins both elements out, exchanges them after half a
 * second and brings them back in. After another half second it asks the controller to check
 * whether every cell holds its required element.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level023
{
    public class Level023Cell : MonoBehaviour, IPointerClickHandler
    {
        public Transform currentElement;
        public Transform requiredElement;
        public Level023Controller controller;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            controller.SelectCell(this);
        }

        public void Select()
        {
            currentElement.DOKill();
            // A selected element shrinks to two thirds of its size. Deselect restores full size,
            // and both kill any running scale first.
            currentElement.DOScale(Vector3.one / 1.5f, 0.3f);
        }

        public void Deselect()
        {
            currentElement.DOKill();
            currentElement.DOScale(Vector3.one, 0.3f);
        }

        public void RotateOut()
        {
            currentElement.DOScale(Vector3.zero, 0.3f);
            currentElement.DOLocalRotate(new Vector3(0, 0, 180), 0.3f);
        }
        
        public void RotateIn()
        {
            currentElement.DOScale(Vector3.one, 0.3f);
            currentElement.DOLocalRotate(Vector3.zero, 0.3f);
        }

        public void SwitchWith(Level023Cell cell)
        {
            RotateOut();
            cell.RotateOut();
            // The coroutine runs on the cell selected first, and it exchanges both cells'
            // elements.
            StartCoroutine(Switch(cell));
        }

        private System.Collections.IEnumerator Switch(Level023Cell cell)
        {
            // Waits past the 0.3 s spin-out, so the exchange happens while both elements are
            // scaled to zero.
            yield return new WaitForSeconds(0.5f);
            
            var tmpElement = currentElement;
            currentElement = cell.currentElement;
            // Reparenting and zeroing the local position moves each element into its new cell.
            currentElement.SetParent(transform);
            
            cell.currentElement = tmpElement;
            cell.currentElement.SetParent(cell.transform);

            currentElement.localPosition = Vector3.zero;
            cell.currentElement.localPosition = Vector3.zero;
            
            RotateIn();
            cell.RotateIn();

            yield return new WaitForSeconds(0.5f);
            
            controller.Check();
        }

        public void TurnOff()
        {
            // Once the behaviour is disabled, the event system stops sending it clicks, so it no
            // longer reaches SelectCell.
            enabled = false;
        }

        public bool Valid()
        {
            // Compares transform identity, so the cell is valid only when that exact element
            // object sits in it.
            return currentElement.Equals(requiredElement);
        }
    }
}
