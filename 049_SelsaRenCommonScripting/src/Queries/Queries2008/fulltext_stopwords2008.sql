SELECT t1.[stoplist_id],
	t1.[stopword],
	t1.[language_id]
FROM sys.fulltext_stopwords AS t1
