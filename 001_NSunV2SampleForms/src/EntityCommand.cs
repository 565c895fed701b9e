/*
 * Wraps UsEntity's save, update and delete calls. The transactional variants take a DbTransaction
 * from the entity, commit it after the call and roll it back if an exception is thrown. Deletes by
 * key, key array or DeleteSqlSection go through the shared en instance.
 */
using System;
using NBearLite;
using System.Data.Common;

namespace NSunV2SampleForms
{
	/// <summary>
	/// 实体命令
	/// </summary>
	public class EntityCommand
	{
		/// <summary>
		/// Shared entity for the key-based and section-based deletes, which receive no entity of
		/// their own.
		/// </summary>
		UsEntity en = new UsEntity();

		public void Save(UsEntity us)
		{
			us.Save();
		}

		public int SaveReturn(UsEntity us)
		{
			return us.SaveReturnIDEntity();
		}
		public int SaveReturnTran(UsEntity us)
		{
			// Stays -1 when saving fails, because the catch rolls back without rethrowing, so
			// callers must check for -1.
			int id = -1;
			using (DbTransaction tran = us.GetDbTransaction())
			{
				try
				{
					id = us.SaveReturnIDEntity(tran);
					tran.Commit();
				}
				catch (Exception)
				{
					tran.Rollback();
				}
			}
			return id;
		}

		public void SaveTran(UsEntity us)
		{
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

		public void Update(UsEntity en, UpdateSqlSection updatesql)
		{
			en.Update(updatesql);
		}

		public void UpdateTran(UsEntity en, UpdateSqlSection updatesql)
		{
			en.Update(updatesql);
		}

		public void Delete(UsEntity en)
		{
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

		public void Delete(object obj)
		{
			en.Delete(obj);
		}

		public void DeleteTran(object obj)
		{
			using (DbTransaction tran = en.GetDbTransaction())
			{
				try
				{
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

		public void Delete(object[] obj)
		{
			en.Delete(obj);
		}

		public void Delete(DeleteSqlSection delsql)
		{
			en.Delete(delsql);
		}

	}
}
