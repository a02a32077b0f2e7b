<?xml version="1.0" encoding="utf-8"?>
<!-- A package's source as HTML text: each element as its escaped tags on lines of their own, indented by depth, the tag
     names in bold; the generator cuts the pieces at the first escaped ">" and before the "<br />" of the last escaped "<". -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes" />

  <xsl:template match="/">
    <xsl:apply-templates select="*" />
  </xsl:template>

  <xsl:template match="*">
    <br />
    <xsl:for-each select="ancestor::*">&#160;&#160;</xsl:for-each>
    <xsl:text>&lt;</xsl:text><b><xsl:value-of select="name()" /></b>
    <xsl:for-each select="@*">
      <xsl:text> </xsl:text><xsl:value-of select="name()" /><xsl:text>="</xsl:text><xsl:value-of select="." /><xsl:text>"</xsl:text>
    </xsl:for-each>
    <xsl:text>&gt;</xsl:text>
    <xsl:apply-templates select="node()" />
    <br />
    <xsl:for-each select="ancestor::*">&#160;&#160;</xsl:for-each>
    <xsl:text>&lt;/</xsl:text><b><xsl:value-of select="name()" /></b><xsl:text>&gt;</xsl:text>
  </xsl:template>

  <xsl:template match="text()">
    <xsl:value-of select="." />
  </xsl:template>

  <xsl:template match="comment() | processing-instruction()" />
</xsl:stylesheet>
