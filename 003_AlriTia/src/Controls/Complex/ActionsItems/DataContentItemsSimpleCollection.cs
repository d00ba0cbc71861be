/*
 * Exposes a plain List<T> as an IDataContentItemsCollection and hands out DataContentItem
 * wrappers. Each wrapper is created on first request and cached by ID, so GetItem and the indexer
 * return the same wrapper object for the same ID. Refresh does nothing and reports success.
 * Dispose clears the list that was passed in, so the caller's list is emptied too.
 */
using System.Collections.Generic;
using QuariVia.Data;


namespace AlriTia.Controls.Complex.ActionsItems
{
    class DataContentItemsSimpleCollection<T>:IDataContentItemsCollection<T> where T: IBaseData
    {
        public DataContentItemsSimpleCollection(List<T> list)
        {
            // A null list becomes an empty one, so Count is 0 and IndexOf returns -1.
            this.list = list ?? new List<T>();
        }

        public void Dispose()
        {
            list.Clear();
        }

        public bool Refresh()
        {
            return true;
        }

       

        public string Filter
        {
            get; 
                set;
       
        }


        public int IndexOf(long ID)
        {
            return this.list.FindIndex(item => item.ID == ID);
        }


        /// <summary>
        /// GetItem and the indexer share this cache, so both hand back one wrapper per ID. Wrappers
        /// are never removed, not even by Dispose.
        /// </summary>
        Dictionary<long, DataContentItem<T>> dictionary = new Dictionary<long, DataContentItem<T>>();

        public IDataContentItem<T> GetItem(long ID)
        {
            DataContentItem<T> wrapper;

            
            if (!this.dictionary.TryGetValue(ID,out wrapper))
            
                this.dictionary[ID] = wrapper=new DataContentItem<T>(this.list.Find(item => item.ID == ID));
            
            return wrapper;
          
        }

    


        public IDataContentItem<T> this[int index]
        {
            get
            {
                T item = this.list[index];

                DataContentItem<T> wrapper;
               
                    if (!this.dictionary.TryGetValue(item.ID,out wrapper))
                        this.dictionary[item.ID] = wrapper = new DataContentItem<T>(item);
                    
                    return wrapper;
            }
          
        }

        List<T> list;

        public int Count
        {
            get { return this.list.Count; }
        }
    }
}
