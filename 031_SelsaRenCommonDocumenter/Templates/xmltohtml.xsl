<?xml version="1.0"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:output method="html"/>
<xsl:template match="/">
<pre><xsl:copy-of select="."/></pre>
</xsl:template>
</xsl:stylesheet>
