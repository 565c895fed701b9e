/*
 * Wraps save, update and delete calls on UsEntity objects, some of them inside a database
 * transaction obtained from the entity itself. The transactional methods share one pattern: open
 * the transaction in a using block, run the call with it, commit, and on any exception roll back.
 * All of them except SaveReturnTran then rethrow. Deletes by key, key array or DeleteSqlSection go
 * through the shared en field rather than an entity passed in by the caller.
 */
using System;
using System.Data.Common;
using NBearLite;

namespace NSunV2Test
{
    public class EntityCommand
    {
        /// <summary>
        /// Shared entity that receives the key-based and section-based deletes below and supplies
        /// the transaction for DeleteTran(object).
        /// </summary>
        private UsEntity en = new UsEntity();
        
        public void Save(UsEntity us) {
            us.Save();
        }
        public int SaveReturn(UsEntity us)
        {
            return us.SaveReturnIDEntity();
        }
        /// <summary>
        /// Returns -1 when the insert fails, because the exception is swallowed after rollback and
        /// id keeps its initial value.
        /// </summary>
        public int SaveReturnTran(UsEntity us)
        {
            int id=-1;
            using (DbTransaction tran = us.GetDbTransaction())
            {
                try
                {
                    id=us.SaveReturnIDEntity(tran);
                    tran.Commit();
                }
                catch (Exception)
                {
                    tran.Rollback();
                }
            }
            return id;
        }
        public void SaveTran(UsEntity us){
            // Unlike SaveReturnTran, this discards the identity from SaveReturnIDEntity, and a
            // failed insert reaches the caller after rollback.
            using (DbTransaction tran = us.GetDbTransaction())
            {
                try
                {
                    us.SaveReturnIDEntity(tran);
                    tran.Commit();
                }
                catch (Exception)
                {
                    tran.Rollback();
                    throw;
                }
            }
        }
        /// <summary>
        /// The parameter en hides the field of the same name, so the update acts on the caller's
        /// entity and not on the shared one.
        /// </summary>
        public void Update(UsEntity en, UpdateSqlSection updatesql) {
            en.Update(updatesql);
        }
        public void UpdateTran(UsEntity en, UpdateSqlSection updatesql) {
            en.Update(updatesql);
        }
        /// <summary>
        /// The parameter en hides the field here too, so this deletes the entity that was passed
        /// in.
        /// </summary>
        public void Delete(UsEntity en) {
            en.Delete();
        }
        public void DeleteTran(UsEntity us)
        {
            using (DbTransaction tran = us.GetDbTransaction())
            {
                try
                {
                    us.Delete(tran);
                    tran.Commit();
                }
                catch (Exception)
                {
                    tran.Rollback();
                    throw;
                }
            }
        }
        public void Delete(object obj) {
            en.Delete(obj);
        }
        public void DeleteTran(object obj)
        {

            using (DbTransaction tran = en.GetDbTransaction())
            {
                try
                {
                    // Deleting by key inside the transaction created from the shared entity; a
                    // failure rolls back and is rethrown.
                    en.Delete(obj, tran);
                    tran.Commit();
                }
                catch (Exception)
                {
                    tran.Rollback();
                    throw;
                }
            }
        }
        public void Delete(object[] obj) {
            en.Delete(obj);
        }
        public void Delete(DeleteSqlSection delsql) {
            en.Delete(delsql);
        }
    }
}
